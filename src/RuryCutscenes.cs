/// <summary>
/// Numbers every story event of this scene with a distinct integer from 0 to 105, so 106 is the
/// next free value. Several groups follow arithmetic rules tied to their names, which makes layer,
/// position and Drabina ids derivable from a number. Declaration order often differs from value
/// order, so the value is the only reliable guide.
/// </summary>
public static class RuryCutscenes
{
	public const int Global_ViolettNoNo = 1;
	public const int Global_ViolettHmm = 0;
	public const int Violett_Enter_Scene = 2;
	public const int Violett_Load_Scene = 6;
	public const int Violett_Enter_Default = 3;
	public const int ViolletEnter_Lina = 33;
	public const int ViolletLeave_Lina = 34;
	public const int Violett_To_Camera = 7;
	public const int Exit_Kuchnia = 4;
	public const int Exit_Final = 5;
	/// <summary>
	/// Layers_Off is 8 and LayerN_On is 8 plus N for N from 1 to 12, so Layer5_On is 13.
	/// </summary>
	public const int Layers_Off = 8;
	public const int Layer1_On = 9;
	public const int Layer2_On = 10;
	public const int Layer3_On = 11;
	public const int Layer4_On = 12;
	public const int Layer5_On = 13;
	public const int Layer6_On = 14;
	public const int Layer7_On = 15;
	public const int Layer8_On = 16;
	public const int Layer9_On = 17;
	public const int Layer10_On = 18;
	public const int Layer11_On = 19;
	public const int Layer12_On = 20;
	/// <summary>
	/// Each Violett_a_b has its reverse Violett_b_a on the adjacent value, giving seven pairs from
	/// 43 to 56; for example 0_1 is 43 and 1_0 is 44.
	/// </summary>
	public const int Violett_2_3 = 47;
	public const int Violett_3_2 = 48;
	public const int Violett_4_5 = 49;
	public const int Violett_1_0 = 44;
	public const int Violett_1_2 = 45;
	public const int Violett_2_1 = 46;
	public const int Violett_5_4 = 50;
	public const int Violett_9_8 = 54;
	public const int Violett_2_12 = 55;
	public const int Violett_12_2 = 56;
	public const int Violett_7_8 = 51;
	public const int Violett_8_7 = 52;
	public const int Violett_8_9 = 53;
	/// <summary>
	/// Pozycja_n equals 21 plus n for n from 0 to 11, so Pozycja_7 is 28.
	/// </summary>
	public const int Pozycja_11 = 32;
	public const int Pozycja_10 = 31;
	public const int Pozycja_9 = 30;
	public const int Pozycja_8 = 29;
	public const int Pozycja_7 = 28;
	public const int Pozycja_6 = 27;
	public const int Pozycja_2 = 23;
	public const int Pozycja_4 = 25;
	public const int Pozycja_3 = 24;
	public const int Violett_0_1 = 43;
	public const int Pozycja_1 = 22;
	public const int Pozycja_0 = 21;
	public const int Pozycja_5 = 26;
	/// <summary>
	/// The eight entries from 35 to 42 come in Prawo and Lewo pairs with Prawo on the lower value;
	/// LinaHakInit, declared among them, is 68.
	/// </summary>
	public const int ViolettPuszcza_Prawo = 35;
	public const int ViolettPuszcza_Lewo = 36;
	public const int LinaHakInit = 68;
	public const int ViolettMove_Prawo = 37;
	public const int ViolettMove_Lewo = 38;
	public const int ViolettLapie_Prawo = 39;
	public const int ViolettLapie_Lewo = 40;
	public const int ViolettExit_Prawo = 41;
	public const int ViolettExit_Lewo = 42;
	/// <summary>
	/// Drabina ids pair down and up for the numbers 3, 4, 6, 8 and 11, with down one below up; 4
	/// uses 57 and 58, and 3 uses 59 and 60.
	/// </summary>
	public const int Drabina_6_down = 61;
	public const int Drabina_11_down = 63;
	public const int Drabina_8_down = 65;
	public const int Drabina_4_down = 57;
	public const int Drabina_3_down = 59;
	public const int Drabina_11_up = 64;
	public const int Drabina_8_up = 66;
	public const int Drabina_3_up = 60;
	public const int Drabina_6_up = 62;
	public const int Drabina_4_up = 58;
	public const int LinaRuryInit = 67;
	public const int LinaOnClick = 69;
	/// <summary>
	/// SrubaHakOnClick is 71 and SrubaHakOnUse is 70, one apart in reverse declaration order.
	/// </summary>
	public const int SrubaHakOnClick = 71;
	public const int SrubaHakOnUse = 70;
	public const int AIR_INIT_1 = 72;
	public const int AIR_TAKE_1 = 73;
	public const int AIR_INIT_2 = 74;
	public const int AIR_TAKE_2 = 75;
	public const int AIR_INIT_3 = 76;
	public const int AIR_TAKE_3 = 77;
	public const int AIR_INIT_4 = 78;
	public const int AIR_TAKE_4 = 79;
	public const int AIR_INIT_5 = 80;
	public const int AIR_TAKE_5 = 81;
	public const int FLORA_INIT_1 = 82;
	public const int FLORA_TAKE_1 = 83;
	public const int FLORA_INIT_2 = 84;
	public const int FLORA_TAKE_2 = 85;
	public const int FLORA_INIT_3 = 86;
	public const int FLORA_TAKE_3 = 87;
	public const int FLORA_INIT_4 = 88;
	public const int FLORA_TAKE_4 = 89;
	public const int WATER_INIT_1 = 90;
	public const int WATER_TAKE_1 = 91;
	public const int WATER_INIT_2 = 92;
	public const int WATER_TAKE_2 = 93;
	public const int WATER_INIT_3 = 94;
	public const int WATER_TAKE_3 = 95;
	public const int WATER_INIT_4 = 96;
	public const int WATER_TAKE_4 = 97;
	public const int WATER_INIT_5 = 98;
	public const int WATER_TAKE_5 = 99;
	public const int RuryOdlamek_Init = 100;
	public const int RuryOdlamek_Click = 101;
	public const int RuryTasak_Init = 102;
	public const int RuryTasak_Click = 103;
	public const int RuryPrzycisk_Init = 104;
	public const int RuryPrzycisk_Click = 105;
}
