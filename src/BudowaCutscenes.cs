/*
 * Named cutscene ids for a further location, with 97 constants covering every value from 0 to 96
 * once. They are listed by object, so numbers jump around. `Global_ViolettHmm` is 0 and
 * `Global_ViolettNoNo` is 1, matching the other tables that use those two values.
 */
using UnityEngine;

public static class BudowaCutscenes
{
    public const int Global_ViolettHmm = 0;
    public const int Global_ViolettNoNo = 1;
    public const int KibicInit = 2;
    public const int Kibic_Talk = 3;
    public const int Kibic_Use = 4;
    public const int Magazynier_Talk = 5;
    public const int Magazynier_BeczkaGive = 6;
    public const int Sluzbista_Talk = 7;
    public const int Sluzbista_Use = 8;
    /// <summary>
    /// Violett's own cutscenes are scattered across 9, 10, 12, 14, 15, 16, 18, 71 and 75, so
    /// finding the name for a number means scanning the whole table.
    /// </summary>
    public const int ViolettOnEnterScene = 12;
    public const int Violett_Use = 18;
    public const int Violett_DrabinaTop = 16;
    public const int Violett_ExitElevator = 75;
    public const int ViolettUbieraSie = 9;
    public const int Violett_RynnyOperacjaOn = 14;
    public const int ViolettRozbieraSie = 10;
    public const int Violett_RynnyOperacjaOff = 15;
    public const int ViolettRobiNoNo = 71;
    /// <summary>
    /// Object Init ids mostly sit in 80 to 96, after the KranUchwyt block, while their matching
    /// click or take ids mostly stay below 37: `KaskInit` is 89 but `Kask_Take` is 27.
    /// </summary>
    public const int Przebieralnia_Init = 95;
    public const int PrzebieralniaKlik = 11;
    public const int BudowaWieliczka_Exit = 13;
    public const int RuryFinished = 17;
    public const int PalikiUp = 33;
    public const int PilkaInit = 81;
    public const int PilkaKlik = 19;
    public const int PedalInit = 82;
    public const int BudowaPedal_1_Take = 20;
    public const int KamizelkaInit = 88;
    public const int Kamizelka_Take = 21;
    public const int KartkaInit = 91;
    public const int BudowaBest_Take = 22;
    public const int Odwaznik_1_Init = 84;
    public const int Odwaznik_1_Take = 23;
    public const int Odwaznik_2_Init = 86;
    public const int Odwaznik_Take = 24;
    public const int KapeluszInit = 90;
    public const int Kapelusz_Take = 25;
    public const int BudowaKlucz_Init = 87;
    public const int BudowaKlucz_Take = 26;
    public const int KaskInit = 89;
    public const int Kask_Take = 27;
    public const int Rynna_2_Init = 94;
    public const int BudowaRynna_2_Klik = 28;
    public const int Deski_Init = 85;
    public const int BudowaDeski_Klik = 29;
    public const int BudowaSlimak_Klik = 30;
    public const int Zamek_Klik = 31;
    public const int Zamek_Use = 32;
    /// <summary>
    /// `BudowaRower_OnUse`, 34, is one below `BudowaRower_OnClick`, 35, although it is listed after
    /// it.
    /// </summary>
    public const int BudowaRower_OnClick = 35;
    public const int BudowaRower_OnUse = 34;
    public const int Pedal_2Init = 83;
    public const int Pedal_2Klik = 36;
    /// <summary>
    /// Pickups fill 37 to 60 as INIT/TAKE pairs with odd INIT ids: five AIR, then five FLORA, then
    /// two WATER.
    /// </summary>
    public const int AIR_INIT_1 = 37;
    public const int AIR_TAKE_1 = 38;
    public const int AIR_INIT_2 = 39;
    public const int AIR_TAKE_2 = 40;
    public const int AIR_INIT_3 = 41;
    public const int AIR_TAKE_3 = 42;
    public const int AIR_INIT_4 = 43;
    public const int AIR_TAKE_4 = 44;
    public const int AIR_INIT_5 = 45;
    public const int AIR_TAKE_5 = 46;
    public const int FLORA_INIT_1 = 47;
    public const int FLORA_TAKE_1 = 48;
    public const int FLORA_INIT_2 = 49;
    public const int FLORA_TAKE_2 = 50;
    public const int FLORA_INIT_3 = 51;
    public const int FLORA_TAKE_3 = 52;
    public const int FLORA_INIT_4 = 53;
    public const int FLORA_TAKE_4 = 54;
    public const int FLORA_INIT_5 = 55;
    public const int FLORA_TAKE_5 = 56;
    public const int WATER_INIT_1 = 57;
    public const int WATER_TAKE_1 = 58;
    public const int WATER_INIT_2 = 59;
    public const int WATER_TAKE_2 = 60;
    /// <summary>
    /// The ten KranUchwyt entries use 61 to 70, so `KranUchwyt_n_Use` is 61+n; for example,
    /// `KranUchwyt_7_Use` is 68.
    /// </summary>
    public const int KranUchwyt_0_Use = 61;
    public const int KranUchwyt_1_Use = 62;
    public const int KranUchwyt_2_Use = 63;
    public const int KranUchwyt_3_Use = 64;
    public const int KranUchwyt_4_Use = 65;
    public const int KranUchwyt_5_Use = 66;
    public const int KranUchwyt_6_Use = 67;
    public const int KranUchwyt_7_Use = 68;
    public const int KranUchwyt_8_Use = 69;
    public const int KranUchwyt_9_Use = 70;
    public const int ViolettNaWinde = 72;
    public const int ViolettNiePaczy = 73;
    public const int BudowaBeczka_Init = 92;
    public const int BeczkaKlik = 74;
    public const int BudowaSzuflada_Lewo_Init = 76;
    public const int BudowaSzuflada_Lewo_Click = 77;
    public const int BudowaSzuflada_Prawo_Init = 78;
    public const int BudowaSzuflada_Prawo_Click = 79;
    public const int FurtkaInit = 80;
    public const int Rynna_1_Init = 93;
    /// <summary>
    /// `BudowaPaliki_Init`, 96, is the highest id, so the next free number is 97.
    /// </summary>
    public const int BudowaPaliki_Init = 96;
}
