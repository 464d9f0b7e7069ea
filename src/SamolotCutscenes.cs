/// <summary>
/// Maps each story event name of this scene to a distinct integer id from 0 to 53, so 54 is the
/// next free value; the same names in other scene classes carry other numbers.
/// </summary>
public static class SamolotCutscenes
{
	public const int Global_ViolettNoNo = 1;
	public const int Global_ViolettHmm = 0;
	public const int Violett_OnEnter = 2;
	/// <summary>
	/// Violett_BelkaN_Off is 4 plus N for N from 1 to 5, so Belka3 is 7.
	/// </summary>
	public const int Violett_Belka1_Off = 5;
	public const int Violett_Belka2_Off = 6;
	public const int Violett_Belka3_Off = 7;
	public const int Violett_Belka4_Off = 8;
	public const int Violett_Belka5_Off = 9;
	public const int Samolot_ExitKuchnia_Clicked = 3;
	public const int Samolot_Samolocik_Clicked = 4;
	public const int Samolot_NieMozemyLeciec = 10;
	public const int ViolettLotPrawo = 11;
	public const int ViolettLotLewo = 12;
	/// <summary>
	/// Init ids take 13 to 17 and their matching Clicked ids fall between 19 and 26; for example
	/// Drabina is 13 and 19.
	/// </summary>
	public const int Samolot_Drabina_Init = 13;
	public const int Samolot_Drabina_Clicked = 19;
	public const int Samolot_Klucz_Init = 14;
	public const int Samolot_Klucz_Clicked = 20;
	public const int Samolot_Brama_Init = 15;
	public const int Samolot_Brama_Clicked = 22;
	public const int Samolot_Brama_Use = 23;
	public const int Samolot_Ser_Init = 16;
	public const int Samolot_Ser_Clicked = 24;
	public const int Samolot_Kartka_Init = 17;
	public const int Samolot_Kartka_Clicked = 26;
	public const int Samolot_Kartka_Pick = 25;
	public const int Samolot_Balkon_Clicked = 18;
	public const int Samolot_BramaKrata_Clicked = 21;
	public const int Samolot_Mysz_Init = 27;
	public const int Samolot_Mysz_Clicked = 28;
	public const int Samolot_Mysz_Give_Ser = 29;
	/// <summary>
	/// Each Dzwon's BimBam id is one below its Clicked id, and the numbers run 1, 3, 2 in value: 30
	/// and 31, 32 and 33, then 34 and 35.
	/// </summary>
	public const int Samolot_Dzwon1_Clicked = 31;
	public const int Samolot_Dzwon1_BimBam = 30;
	public const int Samolot_Dzwon3_Clicked = 33;
	public const int Samolot_Dzwon3_BimBam = 32;
	public const int Samolot_Dzwon2_Clicked = 35;
	public const int Samolot_Dzwon2_BimBam = 34;
	public const int AIR_INIT_1 = 36;
	public const int AIR_TAKE_1 = 37;
	public const int AIR_INIT_2 = 38;
	public const int AIR_TAKE_2 = 39;
	public const int AIR_INIT_3 = 40;
	public const int AIR_TAKE_3 = 41;
	public const int FLORA_INIT_1 = 42;
	public const int FLORA_TAKE_1 = 43;
	public const int FLORA_INIT_2 = 44;
	public const int FLORA_TAKE_2 = 45;
	public const int FLORA_INIT_3 = 46;
	public const int FLORA_TAKE_3 = 47;
	public const int WATER_INIT_1 = 48;
	public const int WATER_TAKE_1 = 49;
	public const int WATER_INIT_2 = 50;
	public const int WATER_TAKE_2 = 51;
	public const int WATER_INIT_3 = 52;
	public const int WATER_TAKE_3 = 53;
}
