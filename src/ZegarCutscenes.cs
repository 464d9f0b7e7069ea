/// <summary>
/// Cutscene IDs for this level, filling 0 to 93 with no gaps or repeats, in a number space separate
/// from the other level classes. Many Enter or Init and Click names are declared in the opposite
/// order to their values.
/// </summary>
public static class ZegarCutscenes
{
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int Zegar_OnEnter = 2;

	public const int Violett_PodZegar = 3;

	public const int Violett_ZegarOut = 4;

	public const int Violett_enter = 5;

	/// <summary>
	/// Korek5_Click is 26, far from Korek5_OnEnter (6), and fits KorekN_Click = 21 + N for N from 1
	/// to 6.
	/// </summary>
	public const int Korek5_OnEnter = 6;

	public const int Korek5_Click = 26;

	public const int RobakViolett_Click = 7;

	public const int KartkaEnter = 9;

	public const int Kartka_Click = 8;

	public const int RoslinaMala_Enter = 11;

	public const int RoslinaMala_Click = 10;

	public const int RoslinaDuza_Click = 12;

	public const int Kukulka_Init = 15;

	public const int Kukulka_Click = 13;

	public const int Jagody_Use_Kukulka = 14;

	public const int Truskawka_Use = 16;

	/// <summary>
	/// Kladka's IDs, 37 and 36, sit in the Korek range rather than near the other object IDs.
	/// </summary>
	public const int Kladka_Onenter = 37;

	public const int Kladka_Click = 36;

	public const int Jagody_Use = 17;

	public const int Piskla1_OnEnter = 19;

	public const int talk_pisklak1 = 18;

	public const int Piskla2_OnEnter = 21;

	public const int talk_pisklak2 = 20;

	public const int Korek1_Click = 22;

	public const int Korek2_Click = 23;

	public const int Korek3_Click = 24;

	public const int Korek4_Click = 25;

	public const int Korek6_Click = 27;

	/// <summary>
	/// Korek_Click_DziuraN is 37 + N and Korek_Use_DziuraN is 27 + N, so Dziura2 gives 39 and 29.
	/// </summary>
	public const int Korek_Click_Dziura1 = 38;

	public const int Korek_Use_Dziura1 = 28;

	public const int Korek_Click_Dziura2 = 39;

	public const int Korek_Use_Dziura2 = 29;

	public const int Korek_Click_Dziura3 = 40;

	public const int Korek_Use_Dziura3 = 30;

	/// <summary>
	/// MrowkaN_Click is 30 + N, running from 31 to 33.
	/// </summary>
	public const int Mrowka1_Click = 31;

	public const int Mrowka2_Click = 32;

	public const int Mrowka3_Click = 33;

	public const int RunToClockWheel = 34;

	public const int RotateToClockWheel = 35;

	/// <summary>
	/// 72 and 73 follow the WATER block that ends at 71; the IDs 86 to 93 below follow the
	/// ZegarSkrytka IDs that end at 85.
	/// </summary>
	public const int SzyszkaLewaDisableCollider = 72;

	public const int SzyszkaPrawaDisableCollider = 73;

	public const int DodajTruskawke = 86;

	public const int DodajJagody = 87;

	public const int DodajKorek = 88;

	public const int PokazKorek5 = 89;

	public const int Dodaj3Korki = 90;

	public const int AktywujFloraPower = 91;

	public const int PoRozmowieZabsztyl = 92;

	public const int PoRozmowieKukulkaJagody = 93;

	public const int Robak_Click = 41;

	public const int ExitToKuchnia_Click = 42;

	public const int ExitToTreehouseRasputin_Click = 43;

	/// <summary>
	/// AIR and FLORA each have five pairs starting at 44 and 54, and WATER has four starting at 64;
	/// AIR_TAKE_5 is 44 + 8 + 1 = 53.
	/// </summary>
	public const int AIR_INIT_1 = 44;

	public const int AIR_TAKE_1 = 45;

	public const int AIR_INIT_2 = 46;

	public const int AIR_TAKE_2 = 47;

	public const int AIR_INIT_3 = 48;

	public const int AIR_TAKE_3 = 49;

	public const int AIR_INIT_4 = 50;

	public const int AIR_TAKE_4 = 51;

	public const int AIR_INIT_5 = 52;

	public const int AIR_TAKE_5 = 53;

	public const int FLORA_INIT_1 = 54;

	public const int FLORA_TAKE_1 = 55;

	public const int FLORA_INIT_2 = 56;

	public const int FLORA_TAKE_2 = 57;

	public const int FLORA_INIT_3 = 58;

	public const int FLORA_TAKE_3 = 59;

	public const int FLORA_INIT_4 = 60;

	public const int FLORA_TAKE_4 = 61;

	public const int FLORA_INIT_5 = 62;

	public const int FLORA_TAKE_5 = 63;

	public const int WATER_INIT_1 = 64;

	public const int WATER_TAKE_1 = 65;

	public const int WATER_INIT_2 = 66;

	public const int WATER_TAKE_2 = 67;

	public const int WATER_INIT_3 = 68;

	public const int WATER_TAKE_3 = 69;

	public const int WATER_INIT_4 = 70;

	public const int WATER_TAKE_4 = 71;

	/// <summary>
	/// SzyszkaLewa and SzyszkaPrawa interleave: their onenter IDs are 74 and 75, and their Click
	/// IDs are 76 and 77.
	/// </summary>
	public const int SzyszkaLewa_onenter = 74;

	public const int SzyszkaLewaClick = 76;

	public const int SzyszkaPrawa_onenter = 75;

	public const int SzyszkaPrawaClick = 77;

	/// <summary>
	/// ZegarSkrytkaNEnter is 77 + 2N and ZegarSkrytkaNClick is one lower, so Skrytka4 uses 85 and
	/// 84.
	/// </summary>
	public const int ZegarSkrytka1Enter = 79;

	public const int ZegarSkrytka1Click = 78;

	public const int ZegarSkrytka2Enter = 81;

	public const int ZegarSkrytka2Click = 80;

	public const int ZegarSkrytka3Enter = 83;

	public const int ZegarSkrytka3Click = 82;

	public const int ZegarSkrytka4Enter = 85;

	public const int ZegarSkrytka4Click = 84;
}
