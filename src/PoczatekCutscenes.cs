/// <summary>
/// Maps each story event name of this scene to an integer id; the values 0 through 57 are each used
/// once, so 58 is the next free one. Names shared with other scene classes carry different numbers
/// here, for example Global_ViolettHmm is 0.
/// </summary>
public static class PoczatekCutscenes
{
	public const int Global_ViolettNoNo = 1;
	public const int Global_ViolettHmm = 0;
	public const int Kartka_Init = 2;
	public const int Kartka_Klik = 3;
	public const int Wait_1_5 = 4;
	public const int Wait_3 = 5;
	public const int SceneExit = 41;
	public const int ViolettCantDoIt = 42;
	public const int FairyKlatka_Klik_TelekinezaNie = 56;
	public const int Fairy_OnUse = 57;
	public const int FairyTalk_Kulka = 6;
	/// <summary>
	/// Pickup pairs keep TAKE one above INIT, but their suffixes skip: AIR uses 4 and 5, FLORA 1
	/// and 4, WATER 4 and 5.
	/// </summary>
	public const int AIR_INIT_4 = 7;
	public const int AIR_TAKE_4 = 8;
	public const int AIR_INIT_5 = 9;
	public const int AIR_TAKE_5 = 10;
	public const int FLORA_INIT_1 = 11;
	public const int FLORA_TAKE_1 = 12;
	public const int FLORA_INIT_4 = 13;
	public const int FLORA_TAKE_4 = 14;
	public const int WATER_INIT_4 = 15;
	public const int WATER_TAKE_4 = 16;
	public const int WATER_INIT_5 = 17;
	public const int WATER_TAKE_5 = 18;
	public const int Spinacz_Klik = 19;
	/// <summary>
	/// The sixteen Spinacz_Anim_a_b names cover every ordered pair of distinct digits 0 to 4 except
	/// those ending in 0, numbered 20 to 35 in declaration order.
	/// </summary>
	public const int Spinacz_Anim_0_1 = 20;
	public const int Spinacz_Anim_0_2 = 21;
	public const int Spinacz_Anim_0_3 = 22;
	public const int Spinacz_Anim_0_4 = 23;
	public const int Spinacz_Anim_1_2 = 24;
	public const int Spinacz_Anim_1_3 = 25;
	public const int Spinacz_Anim_1_4 = 26;
	public const int Spinacz_Anim_2_1 = 27;
	public const int Spinacz_Anim_2_3 = 28;
	public const int Spinacz_Anim_2_4 = 29;
	public const int Spinacz_Anim_3_1 = 30;
	public const int Spinacz_Anim_3_2 = 31;
	public const int Spinacz_Anim_3_4 = 32;
	public const int Spinacz_Anim_4_1 = 33;
	public const int Spinacz_Anim_4_2 = 34;
	public const int Spinacz_Anim_4_3 = 35;
	public const int Pstryczek_Switch = 36;
	public const int Pstryczek_Return = 37;
	public const int Violett_Fairy = 38;
	public const int PoczatekIntro = 39;
	public const int PajeczycaZoom = 40;
	/// <summary>
	/// Guzik has four Init ids, 43 to 46, but three Klik ids, 47 to 49.
	/// </summary>
	public const int Guzik_Init_0 = 43;
	public const int Guzik_Init_1 = 44;
	public const int Guzik_Init_2 = 45;
	public const int Guzik_Init_3 = 46;
	public const int Guzik_Klik_0 = 47;
	public const int Guzik_Klik_1 = 48;
	public const int Guzik_Klik_2 = 49;
	public const int Oszczynka_Init_0 = 50;
	public const int Oszczynka_Init_1 = 51;
	public const int Oszczynka_Init_2 = 52;
	public const int Oszczynka_Klik_0 = 53;
	public const int Oszczynka_Klik_1 = 54;
	public const int Oszczynka_Klik_2 = 55;
}
