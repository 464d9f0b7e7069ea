/// <summary>
/// Cutscene IDs for this level, filling 0 to 65 with no gaps or repeats; the same numbers mean
/// other cutscenes in the other level classes.
/// </summary>
public static class WiezaCutscenes
{
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int Violett_enter_loading = 55;

	public const int Violett_enter_kuchnia = 53;

	public const int Violett_enter_Default = 54;

	public const int WiezaWajcha_0_Change = 2;

	public const int Palniki_OnEnter = 58;

	/// <summary>
	/// Winda_OnClick IDs run 9 to 14 as Left and Right pairs for indexes 0 to 2; index 3 has only a
	/// Right ID, at 15.
	/// </summary>
	public const int Winda_OnClick_0_Left = 9;

	public const int Winda_OnClick_0_Right = 10;

	public const int Winda_OnClick_1_Left = 11;

	public const int Winda_OnClick_1_Right = 12;

	public const int Winda_OnClick_2_Left = 13;

	public const int Winda_OnClick_2_Right = 14;

	public const int Winda_OnClick_3_Right = 15;

	public const int Winda_OnClick_OnElevator = 16;

	/// <summary>
	/// Winda_Stop_N equals 4 + N, so Winda_Stop_2 is 6; Winda_Start takes 3, just below them.
	/// </summary>
	public const int Winda_Stop_2 = 6;

	public const int Winda_Stop_3 = 7;

	public const int ViolettNiePaczy = 8;

	public const int Winda_Start = 3;

	public const int Winda_Stop_0 = 4;

	public const int Winda_Stop_1 = 5;

	public const int Winda_OnClick_OnElevator_GamePad = 17;

	/// <summary>
	/// AIR, FLORA and WATER each hold four pairs in blocks of eight starting at 18, 26 and 34;
	/// FLORA_INIT_3 is 26 + 4 = 30.
	/// </summary>
	public const int AIR_INIT_1 = 18;

	public const int AIR_TAKE_1 = 19;

	public const int AIR_INIT_2 = 20;

	public const int AIR_TAKE_2 = 21;

	public const int AIR_INIT_3 = 22;

	public const int AIR_TAKE_3 = 23;

	public const int AIR_INIT_4 = 24;

	public const int AIR_TAKE_4 = 25;

	public const int FLORA_INIT_1 = 26;

	public const int FLORA_TAKE_1 = 27;

	public const int FLORA_INIT_2 = 28;

	public const int FLORA_TAKE_2 = 29;

	public const int FLORA_INIT_3 = 30;

	public const int FLORA_TAKE_3 = 31;

	public const int FLORA_INIT_4 = 32;

	public const int FLORA_TAKE_4 = 33;

	public const int WATER_INIT_1 = 34;

	public const int WATER_TAKE_1 = 35;

	public const int WATER_INIT_2 = 36;

	public const int WATER_TAKE_2 = 37;

	public const int WATER_INIT_3 = 38;

	public const int WATER_TAKE_3 = 39;

	public const int WATER_INIT_4 = 40;

	public const int WATER_TAKE_4 = 41;

	public const int Klapa_Init = 42;

	public const int Klapa_Klik = 43;

	public const int Zawor_Init = 44;

	public const int Zawor_Klik = 45;

	/// <summary>
	/// Cegla_N_Init is 45 + N and Cegla_N_Klik is 49 + N, with WiezaKomin_Init taking 49 between
	/// the two runs.
	/// </summary>
	public const int Cegla_1_Init = 46;

	public const int Cegla_1_Klik = 50;

	public const int Cegla_2_Init = 47;

	public const int Cegla_2_Klik = 51;

	public const int Cegla_3_Init = 48;

	public const int Cegla_3_Klik = 52;

	public const int WiezaKomin_Init = 49;

	public const int Exit_Samolot = 56;

	public const int Wieza_Init = 57;

	public const int Ogien_Click = 59;

	public const int Kartka_Init = 60;

	public const int Kartka_Take = 61;

	public const int Oltarz_Click = 62;

	/// <summary>
	/// ResetN_Click is 62 + N, so Reset3_Click ends the range at 65.
	/// </summary>
	public const int Reset1_Click = 63;

	public const int Reset2_Click = 64;

	public const int Reset3_Click = 65;
}
