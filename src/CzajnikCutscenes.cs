/*
 * Named cutscene ids for a further location, with 61 constants covering 0 to 60 once each. Init
 * ids are not always below their action ids: `Zaparzacz_Init` is 17 while `Zaparzacz_Click` is 4,
 * and `Korek_Init` is 18 while `Wyjmij_Korek` is 39.
 */
using UnityEngine;

public static class CzajnikCutscenes
{
    public const int Global_ViolettNoNo = 1;
    public const int Global_ViolettHmm = 0;
    public const int violett_enter = 2;
    public const int Cut_Blocker = 3;
    public const int Zaparzacz_Init = 17;
    public const int Zaparzacz_Click = 4;
    public const int Zaparzacz_AnimForce = 5;
    public const int Zaparzacz_AnimForceFail = 6;
    public const int Cut_Helper_Count = 7;
    public const int Cut_Helper = 8;
    public const int Schowek_1_Init = 9;
    public const int Schowek_1_Click = 12;
    public const int Gwizdek_Init = 10;
    public const int Gwizdek_Pick = 11;
    public const int Schowek_2_Init = 13;
    public const int Schowek_2_Click = 14;
    public const int Schowek_4_Init = 15;
    public const int Schowek_4_Click = 16;
    public const int Korek_Init = 18;
    public const int Wyjmij_Korek = 39;
    public const int Kropla_Init = 19;
    public const int Kropla_swipe = 23;
    public const int Oko_Init = 20;
    /// <summary>
    /// Mucha has two Init ids, 21 and 22, and three touch ids; the free case, 26, is numbered after
    /// the two lep cases, 24 and 25.
    /// </summary>
    public const int Mucha_Init_Bootle = 21;
    public const int Mucha_Init_FlyAround = 22;
    public const int Mucha_touch_free = 26;
    public const int Mucha_touch_lep_Last = 24;
    public const int Mucha_touch_lep_Less = 25;
    /// <summary>
    /// Lyzka ids run from 27 to 33 in listed order, with the Auto variants at 29 and 30, and
    /// `Lycha_Auto_Swing` sits apart at 60.
    /// </summary>
    public const int Lyzka_Run_To_Use = 27;
    public const int Lyzka_Use = 28;
    public const int Lyzka_Run_To_Use_Auto = 29;
    public const int Lyzka_Use_Auto = 30;
    public const int Lyzka_StopUse = 31;
    public const int Lyzka_StopUse2 = 32;
    public const int Lyzka_Poke = 33;
    public const int Stairs_GoUp = 34;
    public const int Deska_init = 35;
    public const int Deska_Move = 36;
    public const int Kartka_init = 37;
    public const int Kartka_Pick = 38;
    public const int Resetuj_Zmienne_Tymczasowe = 40;
    public const int Wsadz_Korek = 41;
    /// <summary>
    /// Pickups fill 42 to 59 as INIT/TAKE pairs with even INIT ids here, so each TAKE is its INIT
    /// plus one.
    /// </summary>
    public const int AIR_INIT_1 = 42;
    public const int AIR_TAKE_1 = 43;
    public const int AIR_INIT_2 = 44;
    public const int AIR_TAKE_2 = 45;
    public const int AIR_INIT_3 = 46;
    public const int AIR_TAKE_3 = 47;
    public const int WATER_INIT_1 = 48;
    public const int WATER_TAKE_1 = 49;
    public const int WATER_INIT_2 = 50;
    public const int WATER_TAKE_2 = 51;
    public const int WATER_INIT_3 = 52;
    public const int WATER_TAKE_3 = 53;
    public const int FLORA_INIT_1 = 54;
    public const int FLORA_TAKE_1 = 55;
    public const int FLORA_INIT_2 = 56;
    public const int FLORA_TAKE_2 = 57;
    public const int FLORA_INIT_3 = 58;
    public const int FLORA_TAKE_3 = 59;
    public const int Lycha_Auto_Swing = 60;
}
