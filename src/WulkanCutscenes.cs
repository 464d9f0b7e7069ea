/// <summary>
/// Cutscene IDs for this level, filling 0 to 61 with no gaps or repeats, so its numbers collide
/// with those of the other level classes.
/// </summary>
public static class WulkanCutscenes
{
	public const int Global_ViolettNoNo = 1;

	public const int Global_ViolettHmm = 0;

	public const int violett_enter = 2;

	/// <summary>
	/// Ukryty_PN_init is 2N + 1 and Ukryty_PN_Use is 2N + 2; for P3 that gives 7 and 8.
	/// </summary>
	public const int Ukryty_P1_init = 3;

	public const int Ukryty_P1_Use = 4;

	public const int Ukryty_P2_init = 5;

	public const int Ukryty_P2_Use = 6;

	public const int Ukryty_P3_init = 7;

	public const int Ukryty_P3_Use = 8;

	public const int Ukryty_P4_init = 9;

	public const int Ukryty_P4_Use = 10;

	public const int Wulkan_Kartka_init = 11;

	public const int Wulkan_Kartka_Take = 12;

	public const int Listek_init = 13;

	public const int Listek_Use = 14;

	public const int Szuflada_Init = 15;

	public const int Szuflada_Click = 16;

	/// <summary>
	/// Cannon IDs span 17 to 22 and 26 to 27, with Move_On_Ladder and the Perla IDs at 23 to 25
	/// between them.
	/// </summary>
	public const int Cannon_OnEnter = 19;

	public const int Cannon_Init_Reload = 26;

	public const int Cannon_Shoot = 17;

	public const int Cannon_Run = 18;

	public const int Cannon_Run_Away = 20;

	public const int Cannon_Reload = 21;

	public const int Cannon_Reload_Sound = 22;

	public const int Cannon_ReloadFull = 27;

	public const int Move_On_Ladder = 23;

	public const int Perla_Pick = 25;

	public const int Perla_init = 24;

	/// <summary>
	/// Dwarf_Hole_N_Init is 26 + 2N and Dwarf_Hole_N is one higher, so hole 4 uses 34 and 35.
	/// </summary>
	public const int Dwarf_Hole_1_Init = 28;

	public const int Dwarf_Hole_1 = 29;

	public const int Dwarf_Hole_2_Init = 30;

	public const int Dwarf_Hole_2 = 31;

	public const int Dwarf_Hole_3_Init = 32;

	public const int Dwarf_Hole_3 = 33;

	public const int Dwarf_Hole_4_Init = 34;

	public const int Dwarf_Hole_4 = 35;

	/// <summary>
	/// Posag_N_Use is 35 + N for N from 1 to 7; Posag_7_Use (42) is declared after RotateForce_R
	/// (43).
	/// </summary>
	public const int Posag_1_Use = 36;

	public const int Posag_2_Use = 37;

	public const int Posag_3_Use = 38;

	public const int Posag_4_Use = 39;

	public const int Posag_5_Use = 40;

	public const int Posag_6_Use = 41;

	public const int RotateForce_R = 43;

	public const int Posag_7_Use = 42;

	public const int RotateForce_L = 44;

	public const int Layer_One_Init = 45;

	public const int Layer_One_Enter = 46;

	public const int Layer_Two_Enter = 47;

	public const int Layer_Two_Enter_Fail = 48;

	public const int exit_now = 49;

	/// <summary>
	/// As in _GLOBAL_Cutscenes, WATER is numbered before FLORA: the AIR, WATER and FLORA blocks
	/// start at 50, 54 and 58.
	/// </summary>
	public const int AIR_INIT_1 = 50;

	public const int AIR_TAKE_1 = 51;

	public const int AIR_INIT_2 = 52;

	public const int AIR_TAKE_2 = 53;

	public const int WATER_INIT_1 = 54;

	public const int WATER_TAKE_1 = 55;

	public const int WATER_INIT_2 = 56;

	public const int WATER_TAKE_2 = 57;

	public const int FLORA_INIT_1 = 58;

	public const int FLORA_TAKE_1 = 59;

	public const int FLORA_INIT_2 = 60;

	public const int FLORA_TAKE_2 = 61;
}
