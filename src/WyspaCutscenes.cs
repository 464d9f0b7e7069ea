/// <summary>
/// Cutscene IDs for this level, filling 0 to 110 with no gaps or repeats. Declaration order often
/// differs from numeric order, and several paired names put the larger value first, so a value can
/// only be read from its own constant. The same numbers stand for other cutscenes in the other
/// level classes.
/// </summary>
public static class WyspaCutscenes
{
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int violett_enter = 2;

	public const int Violett_enter_LOAD = 3;

	public const int bell = 4;

	public const int wejdz_na_statek = 5;

	public const int lewa_skalka_init = 7;

	public const int lewa_skalka_init2 = 8;

	/// <summary>
	/// lec_do_lewej_skalki (6) is numbered below lewa_skalka_init (7) and lewa_skalka_init2 (8),
	/// though it is declared after them.
	/// </summary>
	public const int lec_do_lewej_skalki = 6;

	public const int lec_do_prawej_skalki = 9;

	public const int idz_do_lodki = 10;

	public const int OltarzSound_Click = 11;

	public const int Oltarz_INIT = 13;

	public const int Oltarz_Click = 12;

	public const int diva_on_enter = 14;

	public const int talk_nuty = 15;

	public const int Kartka_Use = 16;

	public const int stojak_zmiana_nut = 18;

	public const int Kartka_Use_Stojak = 17;

	/// <summary>
	/// Each letter gets entryX = 19 + 2i and entryX_LOAD = entryX + 1, with i counting F = 0 down
	/// to A = 5; entryC is 25 and entryC_LOAD is 26.
	/// </summary>
	public const int entryF_LOAD = 20;

	public const int entryF = 19;

	public const int entryE_LOAD = 22;

	public const int entryE = 21;

	public const int entryD_LOAD = 24;

	public const int entryD = 23;

	public const int entryC_LOAD = 26;

	public const int entryC = 25;

	public const int entryB_LOAD = 28;

	public const int entryB = 27;

	public const int entryA_LOAD = 30;

	public const int entryA = 29;

	public const int WajchaWieza_Load = 31;

	public const int WajchaWieza_Load2 = 32;

	public const int przelacz_wajche_w_gore = 33;

	public const int przelacz_wajche_w_dol = 34;

	public const int WajchaSkaly_Load = 35;

	public const int WajchaSkaly_Load2 = 36;

	public const int przelacz_wajche2_w_gore = 37;

	public const int przelacz_wajche2_w_dol = 38;

	/// <summary>
	/// NutkiN_INIT is 38 + 2N and wez_nutkiN is one lower, so index 2 gives 42 and 41.
	/// </summary>
	public const int Nutki1_INIT = 40;

	public const int wez_nutki1 = 39;

	public const int Nutki2_INIT = 42;

	public const int wez_nutki2 = 41;

	public const int Nutki3_INIT = 44;

	public const int wez_nutki3 = 43;

	public const int Nutki4_INIT = 46;

	public const int wez_nutki4 = 45;

	public const int muchy_razem = 47;

	public const int telekinesis_started = 48;

	public const int telekinesis_finished = 49;

	/// <summary>
	/// The fly IDs 50 to 58 follow no single step: Fly1 counts down from 52, while Fly2 and Fly3
	/// enter at 53 and 54 with their telekinese pairs at 55 to 58.
	/// </summary>
	public const int Fly1_onenter = 52;

	public const int fly1_telekinese = 51;

	public const int fly1_telekinese_finished = 50;

	public const int Fly2_onenter = 53;

	public const int fly2_telekinese = 56;

	public const int fly2_telekinese_finished = 55;

	public const int Fly3_onenter = 54;

	public const int fly3_telekinese = 58;

	public const int fly3_telekinese_finished = 57;

	public const int zjedz_winda = 60;

	public const int uzyj_muche = 59;

	public const int WyspaKartka_INIT = 62;

	public const int podnies_kartki = 61;

	public const int Labedzie_INIT = 64;

	public const int klik_labedzie = 63;

	public const int klik_winda_podloga = 65;

	public const int Winda_enter = 66;

	public const int woda_gora_click = 67;

	public const int woda_dol_click = 68;

	/// <summary>
	/// Wyspa_Init takes 110, the highest value, and the IDs from 101 to 108 below are declared out
	/// of numeric order.
	/// </summary>
	public const int Wyspa_Init = 110;

	public const int AttachViolettToLeftIslet = 70;

	public const int AttachViolettToRightIslet = 69;

	public const int AllowElevator = 101;

	public const int WajchaWiezaUp = 102;

	public const int WajchaSkalyUp = 104;

	public const int TeleportWiezaWinda = 107;

	public const int TeleportPrawaSkalka = 106;

	public const int WajchaSkalyDown = 105;

	public const int WajchaWiezaDown = 103;

	public const int AktywujAirPower = 108;

	public const int woda_labedzie_click_przed = 71;

	public const int woda_labedzie_click = 72;

	/// <summary>
	/// Blocks begin at 73, 81 and 87: four AIR pairs, three FLORA pairs and four WATER pairs, each
	/// TAKE one above its INIT.
	/// </summary>
	public const int AIR_INIT_1 = 73;

	public const int AIR_TAKE_1 = 74;

	public const int AIR_INIT_2 = 75;

	public const int AIR_TAKE_2 = 76;

	public const int AIR_INIT_3 = 77;

	public const int AIR_TAKE_3 = 78;

	public const int AIR_INIT_4 = 79;

	public const int AIR_TAKE_4 = 80;

	public const int FLORA_INIT_1 = 81;

	public const int FLORA_TAKE_1 = 82;

	public const int FLORA_INIT_2 = 83;

	public const int FLORA_TAKE_2 = 84;

	public const int FLORA_INIT_3 = 85;

	public const int FLORA_TAKE_3 = 86;

	public const int WATER_INIT_1 = 87;

	public const int WATER_TAKE_1 = 88;

	public const int WATER_INIT_2 = 89;

	public const int WATER_TAKE_2 = 90;

	public const int WATER_INIT_3 = 91;

	public const int WATER_TAKE_3 = 92;

	public const int WATER_INIT_4 = 93;

	public const int WATER_TAKE_4 = 94;

	/// <summary>
	/// WyspaSkrytkaNEnter is 94 + 2N and the matching Click is one lower, so Skrytka3 uses 100 and
	/// 99.
	/// </summary>
	public const int WyspaSkrytka1Enter = 96;

	public const int WyspaSkrytka1Click = 95;

	public const int WyspaSkrytka2Enter = 98;

	public const int WyspaSkrytka2Click = 97;

	public const int WyspaSkrytka3Enter = 100;

	public const int WyspaSkrytka3Click = 99;

	public const int Lodka_onenter = 109;
}
