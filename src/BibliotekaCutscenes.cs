/*
 * Named cutscene ids for another location, with each value from 0 to 101 used once but listed by
 * object, so neighbouring lines often hold distant numbers. `Global_ViolettHmm` and
 * `Global_ViolettNoNo` keep 0 and 1, as in `BawialniaCutscenes`, while other numbers mean
 * different cutscenes from table to table.
 */
using UnityEngine;

public static class BibliotekaCutscenes
{
    public const int Global_ViolettNoNo = 1;
    public const int Global_ViolettHmm = 0;
    /// <summary>
    /// `ZakladkaInit` is 30 while `ActivateZakladka` is 5; the Init ids here mostly fill 30 to 44,
    /// apart from their click or pick ids.
    /// </summary>
    public const int ZakladkaInit = 30;
    public const int SymboleTalk = 2;
    public const int ActivateZakladka = 5;
    public const int SymboleTalk_Symbol = 3;
    public const int Violett_RunAway = 8;
    public const int Mol_SymboleTalk = 53;
    public const int Violett_SymboleKlik = 50;
    public const int Violett_SymboleZoomOut = 51;
    public const int Violett_SymboleNoNo = 49;
    public const int PlacZabawInit = 31;
    public const int PlacZabawKlik = 4;
    public const int Gwizdek_Init = 33;
    public const int Gwizdek_Pick = 6;
    public const int Init_Cukierek_3 = 36;
    public const int Pick_Cukierek_3 = 11;
    public const int Fall_Cukierek_3 = 7;
    public const int Init_Cukierek_1 = 34;
    public const int Pick_Cukierek_1 = 9;
    public const int Init_Cukierek_2 = 35;
    public const int Pick_Cukierek_2 = 10;
    /// <summary>
    /// `Walk_Mama_Gora` is 98, one of the walk and click ids grouped at 95 to 101, not near the
    /// numbers around this line.
    /// </summary>
    public const int Walk_Mama_Gora = 98;
    public const int Furtka_Use = 12;
    public const int Most_Lodowy_Init = 37;
    public const int Most_Lodowy_Show = 13;
    public const int Most_Teczowy_Init = 38;
    public const int Most_Teczowy_Show = 14;
    public const int Naszyjnik_Init = 39;
    public const int Naszyjnik_Pick = 15;
    public const int Nakladka_Init = 40;
    public const int Nakladka_Klik1 = 16;
    public const int Nakladka_Klik2 = 17;
    public const int Nakladka_Klik3 = 18;
    public const int KluczKlik = 19;
    public const int Kartka_Init = 41;
    public const int Kartka_Klik = 20;
    public const int KsiegaDolna_FlipRight = 21;
    public const int KsiegaDolna_FlipLeft = 22;
    public const int KsiegaPrawa_FlipRight = 23;
    public const int KsiegaPrawa_FlipLeft = 24;
    public const int KsiegaGorna_FlipRight = 25;
    public const int KsiegaGorna_FlipLeft = 26;
    public const int Szuflada_1_Init = 42;
    public const int Szuflada_1_Klik = 27;
    public const int Szuflada_2_Init = 43;
    public const int Szuflada_2_Klik = 28;
    public const int Szuflada_3_Init = 44;
    public const int Szuflada_3_Klik = 29;
    public const int FurtkaInit = 32;
    public const int violett_enter = 45;
    public const int violett_enter_Load = 46;
    public const int Area_Enter_Exit = 47;
    public const int SceneExit_Klik = 48;
    public const int JedzenieInit = 52;
    public const int Talk_Cukierek3 = 54;
    /// <summary>
    /// Each Mol action kind uses three consecutive ids: OnUse 57 to 59, Pac 60 to 62, TakeBox 63 to
    /// 65. So `Mol_n` has 56+n, 59+n and 62+n; `Mol_2` gets 58, 61 and 64.
    /// </summary>
    public const int Mol_3OnUse = 59;
    public const int Mol_3_TakeBox = 65;
    public const int Mol_3_Pac = 62;
    public const int Talk_Cukierek2 = 55;
    public const int Mol_2OnUse = 58;
    public const int Mol_2_TakeBox = 64;
    public const int Mol_2_Pac = 61;
    public const int Talk_Cukierek1 = 56;
    public const int Mol_1OnUse = 57;
    public const int Mol_1_TakeBox = 63;
    public const int Mol_1_Pac = 60;
    public const int MamaMol_Init = 66;
    public const int MamaMol_Talk_zupa = 67;
    public const int MamaMol_GiveKey = 68;
    public const int MamaMol_OnUse = 69;
    public const int MoleJedza = 70;
    /// <summary>
    /// Pickup ids fill 71 to 94 in INIT/TAKE pairs with odd INIT ids, but AIR is listed from 3 down
    /// to 1, so `AIR_INIT_3` is the lowest at 71.
    /// </summary>
    public const int AIR_INIT_3 = 71;
    public const int AIR_TAKE_3 = 72;
    public const int AIR_INIT_2 = 73;
    public const int AIR_TAKE_2 = 74;
    public const int AIR_INIT_1 = 75;
    public const int AIR_TAKE_1 = 76;
    public const int FLORA_INIT_1 = 77;
    public const int FLORA_TAKE_1 = 78;
    public const int FLORA_INIT_2 = 79;
    public const int FLORA_TAKE_2 = 80;
    public const int FLORA_INIT_3 = 81;
    public const int FLORA_TAKE_3 = 82;
    public const int FLORA_INIT_4 = 83;
    public const int FLORA_TAKE_4 = 84;
    public const int WATER_INIT_1 = 85;
    public const int WATER_TAKE_1 = 86;
    public const int WATER_INIT_2 = 87;
    public const int WATER_TAKE_2 = 88;
    public const int WATER_INIT_3 = 89;
    public const int WATER_TAKE_3 = 90;
    public const int WATER_INIT_4 = 91;
    public const int WATER_TAKE_4 = 92;
    public const int WATER_INIT_5 = 93;
    public const int WATER_TAKE_5 = 94;
    public const int Walk_Mama_Plac = 95;
    public const int Walk_Mama_Plac_2 = 96;
    public const int Walk_Plac_Mama = 97;
    public const int KlockiClick = 99;
    public const int DrabinaClick = 100;
    /// <summary>
    /// `Walk_Gora_Mama`, 101, is the highest id here, so the next free number is 102.
    /// </summary>
    public const int Walk_Gora_Mama = 101;
}
