/// <summary>
/// Assigns each named story event of this scene a fixed integer id, with the values 0 through 69
/// each used exactly once, so a number matches only one name. Values do not follow declaration
/// order, so read the value rather than the position, and give a new entry 70. Because these are
/// const, callers compile the number in directly, so changing a value only reaches them once they
/// are rebuilt.
/// </summary>
public static class OgrodCutscenes
{
	public const int WCHODZI_Z_TREEHOUSE_INIT = 0;
	public const int WCHODZI_Z_VOLCANO_INIT = 1;
	public const int WCHODZI_Z_ISLAND_INIT = 2;
	public const int Violett_do_statku_i_odplywa = 11;
	public const int VIOLETT_NIENIE_MOSTEK = 3;
	public const int VIOLETT_NIENIE_MOSTEK_PAD = 4;
	public const int Wysepka_srodek_ogrod_ON_ENTER = 5;
	/// <summary>
	/// The three click variants are 7, 8 and 6, so suffix order and value order differ.
	/// </summary>
	public const int Wysepka_srodek_ogrod_ON_CLIK_0 = 7;
	public const int Wysepka_srodek_ogrod_ON_CLIK_1 = 8;
	public const int Wysepka_srodek_ogrod_ON_CLIK_2 = 6;
	/// <summary>
	/// Global_ViolettHmm and Global_ViolettNoNo are 64 and 65 here, while other scene classes give
	/// the same names other values, so always qualify them with OgrodCutscenes.
	/// </summary>
	public const int Global_ViolettHmm = 64;
	public const int Global_ViolettNoNo = 65;
	public const int Perly_Repair_Vanished = 9;
	public const int Perly_Repair_Vanished_2 = 54;
	public const int KonikPolny_ogrod_TAKE = 12;
	public const int KonikPolny_ogrod_TALK = 13;
	public const int KonikPolny_ogrod_USE = 10;
	public const int Krasnals_INIT = 14;
	public const int Krasnal_Click = 16;
	public const int Krasnal_Open = 15;
	public const int Mostek_INIT = 17;
	public const int Mostek_Click = 19;
	public const int Mostek_Opened = 18;
	public const int Mostek_PassLeft = 20;
	public const int Mostek_PassRight = 21;
	public const int Mostek_PassLeft_PAD = 22;
	public const int Mostek_PassRight_PAD = 23;
	public const int Perla_INIT = 24;
	public const int Perla_Click = 25;
	public const int Perla_TAKE = 26;
	public const int Schowek_1_Init = 27;
	public const int Schowek_1_Click = 28;
	/// <summary>
	/// Each INIT_n is followed by its TAKE_n at INIT_n plus one: AIR takes 29 to 36, FLORA 37 to 44
	/// and WATER 45 to 52, so AIR_INIT_3 is 33 and AIR_TAKE_3 is 34.
	/// </summary>
	public const int AIR_INIT_1 = 29;
	public const int AIR_TAKE_1 = 30;
	public const int AIR_INIT_2 = 31;
	public const int AIR_TAKE_2 = 32;
	public const int AIR_INIT_3 = 33;
	public const int AIR_TAKE_3 = 34;
	public const int AIR_INIT_4 = 35;
	public const int AIR_TAKE_4 = 36;
	public const int FLORA_INIT_1 = 37;
	public const int FLORA_TAKE_1 = 38;
	public const int FLORA_INIT_2 = 39;
	public const int FLORA_TAKE_2 = 40;
	public const int FLORA_INIT_3 = 41;
	public const int FLORA_TAKE_3 = 42;
	public const int FLORA_INIT_4 = 43;
	public const int FLORA_TAKE_4 = 44;
	public const int WATER_INIT_1 = 45;
	public const int WATER_TAKE_1 = 46;
	public const int WATER_INIT_2 = 47;
	public const int WATER_TAKE_2 = 48;
	public const int WATER_INIT_3 = 49;
	public const int WATER_TAKE_3 = 50;
	public const int WATER_INIT_4 = 51;
	public const int WATER_TAKE_4 = 52;
	public const int ZabaMonster_ogrod_INIT = 53;
	public const int ZabaMonster_ogrod_TALK = 56;
	public const int ZabaMonster_ogrod_TAKE = 55;
	public const int Wyjscie_ogrod_do_krasnali_TAKE = 57;
	public const int Wyjscie_ogrod_do_rasputin_TAKE = 58;
	public const int Kartka_ogrod_INIT_0 = 59;
	public const int Kartka_ogrod_TAKE_1 = 60;
	public const int Ustaw_HasAirPower_na_Yes = 66;
	public const int Dodaj_do_inv_perla_1 = 67;
	public const int Dodaj_do_inv_robaka = 68;
	public const int Dodaj_do_inv_KluczZwykly = 69;
	public const int Wedka_INIT = 61;
	public const int Wedka_TAKE = 62;
	public const int Wedka_TAKE_Utility = 63;
}
