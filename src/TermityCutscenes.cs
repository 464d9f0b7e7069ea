/// <summary>
/// Fixed integer IDs for this level's cutscenes, grouped by object and action rather than by
/// number. Values run from 0 to 102 with no constant at 41, and no two names share a value, so each
/// number picks out exactly one cutscene here. Being const, each value is copied into the code that
/// uses it at compile time.
/// </summary>
public static class TermityCutscenes
{
	/// <summary>
	/// Global_ViolettHmm and Global_ViolettNoNo hold 0 and 1 in each level class, so an ID means
	/// something only together with its class.
	/// </summary>
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int ZaworyMinigra_Click = 2;

	public const int KartkaInit = 11;

	public const int KartkaKlik = 3;

	public const int ChwastInit = 12;

	public const int ChwastKlikON = 4;

	public const int ChwastKlikOFF = 5;

	public const int OdwaznikInit = 13;

	public const int OdwaznikKlik = 6;

	public const int TermityOdwaznik_2_Klik = 7;

	public const int FasolaKlik = 8;

	public const int GrochKlik = 9;

	public const int TermityKopiecClick = 10;

	public const int WieszakKapelusz_Init = 14;

	public const int WieszakStroj_Init = 15;

	public const int WieszakNormalny_Init = 16;

	/// <summary>
	/// The enter IDs are not in declaration order: Violett_enter is 17, violett_enter_7 is 18,
	/// Violett_enter_Default is 19 and violett_enter_loading is 20.
	/// </summary>
	public const int Violett_enter = 17;

	public const int violett_enter_7 = 18;

	public const int violett_enter_loading = 20;

	public const int Violett_enter_Default = 19;

	public const int Violett_Use = 30;

	public const int Violett_Area_1 = 22;

	public const int Violett_AreaExit = 23;

	public const int Violett_MinigameEnter = 21;

	public const int Violett_exit_Budowa = 24;

	public const int Violett_exit_Stalagnat = 25;

	public const int Violett_DoGory = 26;

	public const int Violett_NaDol = 27;

	public const int Violett_DodajUbranie = 28;

	public const int ViolettHasFloraPower = 29;

	public const int Violett_MinigameGlejtNeeded_TermitGuard = 31;

	public const int Violett_MinigameEnd = 32;

	public const int Termity_GiveGlejt = 33;

	public const int Termit_OdblokowujeDroge = 35;

	public const int Termit_BlokujeWyjscie = 34;

	public const int TronClick = 36;

	public const int KrolClick = 37;

	public const int KrolOnUse = 38;

	public const int KrolowaClick = 39;

	public const int KrolowaOnUse = 40;

	public const int TermitStraznikGoraOnUse = 42;

	/// <summary>
	/// Collectible pairs follow INIT = base + 2(k - 1) and TAKE = INIT + 1, with bases 43, 51 and
	/// 59 for AIR, FLORA and WATER; WATER_INIT_3 is 59 + 4 = 63 and WATER_TAKE_3 is 64.
	/// </summary>
	public const int AIR_INIT_1 = 43;

	public const int AIR_TAKE_1 = 44;

	public const int AIR_INIT_2 = 45;

	public const int AIR_TAKE_2 = 46;

	public const int AIR_INIT_3 = 47;

	public const int AIR_TAKE_3 = 48;

	public const int AIR_INIT_4 = 49;

	public const int AIR_TAKE_4 = 50;

	public const int FLORA_INIT_1 = 51;

	public const int FLORA_TAKE_1 = 52;

	public const int FLORA_INIT_2 = 53;

	public const int FLORA_TAKE_2 = 54;

	public const int FLORA_INIT_3 = 55;

	public const int FLORA_TAKE_3 = 56;

	public const int FLORA_INIT_4 = 57;

	public const int FLORA_TAKE_4 = 58;

	public const int WATER_INIT_1 = 59;

	public const int WATER_TAKE_1 = 60;

	public const int WATER_INIT_2 = 61;

	public const int WATER_TAKE_2 = 62;

	public const int WATER_INIT_3 = 63;

	public const int WATER_TAKE_3 = 64;

	public const int WATER_INIT_4 = 65;

	public const int WATER_TAKE_4 = 66;

	public const int Drabina_1_Init = 67;

	public const int Drabina_2_Init = 68;

	public const int Drabina_2_Click = 69;

	public const int Drabina_2_Use = 70;

	public const int Drabina_3_Init = 71;

	public const int Drabina_4_Init = 72;

	public const int Drabina_4_GoDown_1 = 73;

	public const int Drabina_4_GoUp_0 = 74;

	public const int Drabina_5_Init = 75;

	public const int Drabina_5_GoDown_2 = 76;

	public const int Drabina_5_GoDown_1 = 77;

	public const int Drabina_5_GoUp_0 = 78;

	public const int Drabina_5_GoUp_1 = 79;

	/// <summary>
	/// Flower k uses Init = 85 + k and Rozkwit = 80 + k, so Flower_2 is 87 and 82; all Rozkwit
	/// values are numbered before the Init values.
	/// </summary>
	public const int Flower_0_Init = 85;

	public const int Flower_0_Rozkwit = 80;

	public const int Flower_1_Init = 86;

	public const int Flower_1_Rozkwit = 81;

	public const int Flower_2_Init = 87;

	public const int Flower_2_Rozkwit = 82;

	public const int Flower_3_Init = 88;

	public const int Flower_3_Rozkwit = 83;

	public const int Flower_4_Init = 89;

	public const int Flower_4_Rozkwit = 84;

	public const int PrzebieralniaKlik = 90;

	/// <summary>
	/// ViolettSieUbiera (91) is numbered before ViolettSieRozbiera (92) although it is declared
	/// after it.
	/// </summary>
	public const int ViolettSieRozbiera = 92;

	public const int ViolettSieUbiera = 91;

	public const int KamienInit = 93;

	public const int KamienKlik = 94;

	public const int RobakInit = 95;

	public const int TermityRobakKlik = 96;

	public const int TermityWorekInit = 97;

	public const int TermityWorekKlik = 98;

	public const int TermityEblematInit = 99;

	public const int TermityEblematKlik = 100;

	public const int TermitySzufladaInit = 101;

	public const int TermitySzufladaKlik = 102;
}
