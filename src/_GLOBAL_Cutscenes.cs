/// <summary>
/// Cutscene IDs for the common scenes, filling 0 to 68 with no gaps or repeats; 0 and 1 here are
/// violett_enter and Power_Slot_1_Init, not the Global_ IDs that use those numbers in the level
/// classes.
/// </summary>
public static class _GLOBAL_Cutscenes
{
	public const int violett_enter = 0;

	/// <summary>
	/// Power_Slot_N_Init is 2N - 1 and its Click is 2N, so slot 2 uses 3 and 4.
	/// </summary>
	public const int Power_Slot_1_Init = 1;

	public const int Power_Slot_1_Click = 2;

	public const int Power_Slot_2_Init = 3;

	public const int Power_Slot_2_Click = 4;

	/// <summary>
	/// Tratwa_N_INIT is 4 + N, giving 5 to 9.
	/// </summary>
	public const int Tratwa_1_INIT = 5;

	public const int Tratwa_2_INIT = 6;

	public const int Tratwa_3_INIT = 7;

	public const int Tratwa_4_INIT = 8;

	public const int Tratwa_5_INIT = 9;

	public const int Zapalka_Pull = 17;

	public const int Zapalka_Pull_Run = 18;

	/// <summary>
	/// Tratwa_INIT (41) and Tratwa_Init (10) differ only in letter case; C# keeps them as separate
	/// constants, so a case slip picks a different cutscene.
	/// </summary>
	public const int Tratwa_INIT = 41;

	public const int Tratwa_Init = 10;

	public const int Tratwa_Init_2 = 11;

	public const int Build_Raft = 42;

	public const int Swim_Soap = 43;

	public const int Swim_Back = 44;

	public const int MainCoast_Enter = 45;

	public const int SoapCoast_Enter = 46;

	/// <summary>
	/// Szczotka IDs are scattered: 24, 25 and 26 here, 12 for Szczotka_Ruszanie, and 31 and 33 for
	/// the two uses.
	/// </summary>
	public const int Szczotka_Init_Taken = 24;

	public const int Szczotka_Init_Lay = 25;

	public const int Szczotka_Ruszanie = 12;

	public const int Szczotka_Pick = 26;

	public const int Hak_Init = 13;

	public const int Hak_Ruszanie = 14;

	public const int Hak_Ruszanie_Swipe = 15;

	public const int Violett_Telekineza = 16;

	public const int Violett_Default = 19;

	public const int Klamerka_kot_Init = 35;

	public const int Klamerka_kot_Move_Run = 20;

	public const int Klamerka_kot_Move = 21;

	public const int Klamerka_mysz_Move_Run = 22;

	public const int Klamerka_mysz_Move = 23;

	public const int Kartka_Init = 27;

	public const int Kartka_Pick = 28;

	public const int Kurek_Use_BareHands = 29;

	public const int Szczotka_Use = 31;

	public const int Szczotka_Use2 = 33;

	public const int Umywalka_Init_1 = 30;

	public const int Umywalka_Init_2 = 32;

	public const int Flet_Init = 34;

	public const int Flet_Pick = 37;

	public const int Sznur_ptaszek_fight = 36;

	public const int Flet_Use = 38;

	public const int Flet_Use_Alternative = 39;

	public const int Przendza_Pick = 40;

	public const int Ladder_Go_down = 47;

	public const int exit1_now = 48;

	public const int mirror_movie = 49;

	public const int AMULET_INIT = 50;

	/// <summary>
	/// As in WulkanCutscenes, WATER is numbered before FLORA: blocks of three pairs start at 51, 57
	/// and 63.
	/// </summary>
	public const int AIR_INIT_1 = 51;

	public const int AIR_TAKE_1 = 52;

	public const int AIR_INIT_2 = 53;

	public const int AIR_TAKE_2 = 54;

	public const int AIR_INIT_3 = 55;

	public const int AIR_TAKE_3 = 56;

	public const int WATER_INIT_1 = 57;

	public const int WATER_TAKE_1 = 58;

	public const int WATER_INIT_2 = 59;

	public const int WATER_TAKE_2 = 60;

	public const int WATER_INIT_3 = 61;

	public const int WATER_TAKE_3 = 62;

	public const int FLORA_INIT_1 = 63;

	public const int FLORA_TAKE_1 = 64;

	public const int FLORA_INIT_2 = 65;

	public const int FLORA_TAKE_2 = 66;

	public const int FLORA_INIT_3 = 67;

	public const int FLORA_TAKE_3 = 68;
}
