/// <summary>
/// Gives each story event of this scene an integer id; the values 0 through 93 are each used once,
/// so 94 is the next free one. Init ids often sit far from their click partners; for instance
/// StalagnatGuzik_Init is 52 while StalagnatGuzik_Click is 2.
/// </summary>
public static class StalagnatCutscenes
{
	public const int Global_ViolettHmm = 0;
	public const int Global_ViolettNoNo = 1;
	public const int StalagnatGuzik_Init = 52;
	public const int StalagnatGuzik_Click = 2;
	public const int StalagnatBestInit = 53;
	public const int StalagnatBestKlik = 3;
	public const int StalagnatBestTake = 6;
	public const int ViolettLotLewo = 8;
	public const int Violett_Ladowanie = 9;
	public const int ViolettLotPrawo = 7;
	public const int StalagnatNieMozeLeciec = 4;
	public const int StalagnatNieMozeLeciecDojscie = 5;
	public const int Aktywuj_Oltarz = 28;
	public const int Violett_DodajMenazke = 29;
	public const int ViolettHasAirPower = 30;
	public const int Oltarz_Klik = 10;
	public const int Oltarz_Take = 11;
	public const int StalagnatKartka_1_Init = 58;
	public const int StalagnatKartka_1_Click = 12;
	public const int StalagnatKartka_2_Init = 59;
	public const int StalagnatKartka_2_Click = 13;
	public const int StalagnatReset_Click = 14;
	public const int UkladankaExitClick = 15;
	public const int UkladankaEnterClick = 16;
	public const int Violett_Enter_Slimak = 17;
	public const int Violett_Enter_Termity = 18;
	public const int Violett_Enter_Loading = 20;
	public const int Violett_Enter_Default = 19;
	public const int Violett_StartRotate = 23;
	public const int Violett_LookAtUkladanka = 24;
	public const int Violett_StopPlay = 25;
	public const int Violett_Ukladanka_NoNo = 26;
	public const int Violett_Ukladanka_Finish = 27;
	public const int Violett_Exit_Termity = 21;
	public const int Violett_Exit_Slamaki = 22;
	/// <summary>
	/// StalagnatWrotaInit (54) and Wrota_Init (31) are separate ids, as are StalagnatZaluzjeInit
	/// (55) and Zaluzje_Init (32), so picking the wrong one of a pair targets a different event.
	/// </summary>
	public const int StalagnatWrotaInit = 54;
	public const int Wrota_Init = 31;
	public const int StalagnatWrota_Click = 67;
	public const int StalagnatZaluzjeInit = 55;
	public const int Zaluzje_Init = 32;
	/// <summary>
	/// Szczebel_n_Init is 33 plus n and Szczebel_n_Take is 38 plus n for n from 0 to 4, so
	/// Szczebel_2 uses 35 and 40.
	/// </summary>
	public const int Szczebel_0_Init = 33;
	public const int Szczebel_0_Take = 38;
	public const int Szczebel_1_Init = 34;
	public const int Szczebel_1_Take = 39;
	public const int Szczebel_2_Init = 35;
	public const int Szczebel_2_Take = 40;
	public const int Szczebel_3_Init = 36;
	public const int Szczebel_3_Take = 41;
	public const int Szczebel_4_Init = 37;
	public const int Szczebel_4_Take = 42;
	public const int StalagnatWajchaInit = 43;
	public const int StalagnatWajchaKlik = 44;
	/// <summary>
	/// The Stroj inits are 45 and 46 and their Klik ids 47 and 48, so each Klik is its Init plus 2.
	/// </summary>
	public const int Stroj_1_Init = 45;
	public const int Stroj_1_Klik = 47;
	public const int Stroj_2_Init = 46;
	public const int Stroj_2_Klik = 48;
	public const int Zolw_Init = 49;
	public const int Zolw_Klik = 50;
	public const int Zolw_OnUse = 51;
	public const int StalagnatPodklad_Init = 56;
	public const int StalagnatPodklad_Click = 57;
	/// <summary>
	/// StalagnatDrabina_Use (60) is numbered below StalagnatDrabina_Click (61); Drabina_0 SetOnTop
	/// and SetOnBottom follow at 62 and 63, and Drabina_1 uses 64 to 66 with its click first.
	/// </summary>
	public const int StalagnatDrabina_Click = 61;
	public const int StalagnatDrabina_Use = 60;
	public const int Drabina_0_SetOnTop = 62;
	public const int Drabina_0_SetOnBottom = 63;
	public const int StalagnatDrabina_1_Click = 64;
	public const int Drabina_1_SetOnTop = 65;
	public const int Drabina_1_SetOnBottom = 66;
	public const int StalagnatZawleczkaInit = 68;
	public const int StalagnatZawleczkaKlik = 69;
	public const int SzufladaInit = 70;
	public const int StalagnatSzufladaKlik = 71;
	public const int StalagnatGargulecInit = 72;
	public const int StalagnatGargulecKlik = 73;
	/// <summary>
	/// Element pickups keep TAKE at INIT plus one: AIR takes 74 to 79, FLORA 80 to 87 and WATER 88
	/// to 93, the last block of values.
	/// </summary>
	public const int AIR_INIT_1 = 74;
	public const int AIR_TAKE_1 = 75;
	public const int AIR_INIT_2 = 76;
	public const int AIR_TAKE_2 = 77;
	public const int AIR_INIT_3 = 78;
	public const int AIR_TAKE_3 = 79;
	public const int FLORA_INIT_1 = 80;
	public const int FLORA_TAKE_1 = 81;
	public const int FLORA_INIT_2 = 82;
	public const int FLORA_TAKE_2 = 83;
	public const int FLORA_INIT_3 = 84;
	public const int FLORA_TAKE_3 = 85;
	public const int FLORA_INIT_4 = 86;
	public const int FLORA_TAKE_4 = 87;
	public const int WATER_INIT_1 = 88;
	public const int WATER_TAKE_1 = 89;
	public const int WATER_INIT_2 = 90;
	public const int WATER_TAKE_2 = 91;
	public const int WATER_INIT_3 = 92;
	public const int WATER_TAKE_3 = 93;
}
