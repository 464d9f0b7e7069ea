/// <summary>
/// Cutscene IDs for this level, in a number space separate from the other level classes: its values
/// fill 0 to 68 with no gaps or repeats. Numbers often follow a different order than the
/// declarations.
/// </summary>
public static class WieliczkaCutscenes
{
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int Violett_Wieliczka_OnEnter = 2;

	public const int ViolettOnEnterRobal = 23;

	public const int ViolettOnExitWajcha = 24;

	/// <summary>
	/// Violett_Bug_N is 25 + N, so Violett_Bug_2 is 27.
	/// </summary>
	public const int Violett_Bug_0 = 25;

	public const int Violett_Bug_1 = 26;

	public const int Violett_Bug_2 = 27;

	public const int Violett_Bug_3 = 28;

	public const int WieliczkaExit_1_Click = 3;

	public const int WieliczkaExit_2_Click = 4;

	public const int Klapa_Off = 5;

	/// <summary>
	/// Kurek_N_Click is 5 + N and Kropla_N_Click is 11 + N, so the sixth of each is 11 and 17.
	/// </summary>
	public const int Kurek_1_Click = 6;

	public const int Kurek_2_Click = 7;

	public const int Kurek_3_Click = 8;

	public const int Kurek_4_Click = 9;

	public const int Kurek_5_Click = 10;

	public const int Kurek_6_Click = 11;

	public const int Kropla_1_Click = 12;

	public const int Kropla_2_Click = 13;

	public const int Kropla_3_Click = 14;

	public const int Kropla_4_Click = 15;

	public const int Kropla_5_Click = 16;

	public const int Kropla_6_Click = 17;

	public const int Wieliczka_Waz_On_Init = 18;

	public const int Wieliczka_Waz_On_Talk_Crystal = 20;

	public const int Wieliczka_Waz_On_Talk_Music = 21;

	public const int Wieliczka_Waz_On_Give_Crystal = 22;

	public const int Wieliczka_Waz_Ona_Init = 19;

	/// <summary>
	/// Wajcha_Click_KlapaN_Off is 28 + N and Klapa_N_Click below is 46 + N; Klapa_Off at 5 is a
	/// single separate ID.
	/// </summary>
	public const int Wajcha_Click_Klapa1_Off = 29;

	public const int Wajcha_Click_Klapa2_Off = 30;

	public const int Wajcha_Click_Klapa3_Off = 31;

	public const int Wajcha_Click_Klapa4_Off = 32;

	public const int Wajcha_Click = 33;

	public const int WieliczkaPoziomy_1_Click = 34;

	public const int WieliczkaPoziomy_2_Click = 35;

	public const int WieliczkaKartka_1_Init = 42;

	public const int Kartka_1_Click = 36;

	public const int WieliczkaKartka_2_Init = 43;

	public const int Kartka_2_Click = 37;

	public const int WieliczkaChwast_Init = 44;

	public const int WieliczkaChwast_Click_Off = 38;

	public const int WieliczkaChwast_Click_On = 39;

	public const int WieliczkaCrystal_Init = 45;

	public const int WieliczkaCrystal_Click_Spawned = 40;

	public const int WieliczkaCrystal_Click_Ready = 41;

	public const int WieliczkaKrata_Init = 46;

	public const int Klapa_1_Click = 47;

	public const int Klapa_2_Click = 48;

	public const int Klapa_3_Click = 49;

	public const int Klapa_4_Click = 50;

	/// <summary>
	/// Three AIR pairs fill 51 to 56 as INIT = 51 + 2(k - 1) and TAKE = INIT + 1.
	/// </summary>
	public const int AIR_INIT_1 = 51;

	public const int AIR_TAKE_1 = 52;

	public const int AIR_INIT_2 = 53;

	public const int AIR_TAKE_2 = 54;

	public const int AIR_INIT_3 = 55;

	public const int AIR_TAKE_3 = 56;

	/// <summary>
	/// FLORA has only indexes 1 and 3 yet stays contiguous, so FLORA_INIT_3 is 59, not 61; the
	/// suffix cannot be worked out from the value.
	/// </summary>
	public const int FLORA_INIT_1 = 57;

	public const int FLORA_TAKE_1 = 58;

	public const int FLORA_INIT_3 = 59;

	public const int FLORA_TAKE_3 = 60;

	public const int WATER_INIT_1 = 61;

	public const int WATER_TAKE_1 = 62;

	public const int WATER_INIT_2 = 63;

	public const int WATER_TAKE_2 = 64;

	public const int WATER_INIT_3 = 65;

	public const int WATER_TAKE_3 = 66;

	public const int WATER_INIT_4 = 67;

	public const int WATER_TAKE_4 = 68;
}
