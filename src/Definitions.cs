using System;
using System.Xml.Serialization;
using UnityEngine;

public enum Location
{
	Poczatek,
	Czajnik,
	Labirynt,
	Kuchnia,
	Lazienka,
	Biblioteka,
	Bawialnia,
	Zegar,
	Rasputin,
	Ogrod,
	Wulkan,
	Wyspa,
	Wieliczka,
	Budowa,
	Termity,
	Slimaki,
	Stalagnat,
	Wieza,
	Rury,
	Final,
	Samolot,

	//
	// Specjalne miejsce - nie dodaje do muzeum
	//
	_SpecialLocation = 200,
	//
	// Currenta nie wolno użyć do ustawiania lokacji w kodzie. Służy do specjalnego traktowania końcowej sceny
	//
	Current = 252,

	CustomScene = 253,
	Movie = 254,
	Menu = 255,
	Empty = 256
}

/// <summary>
/// PlaySfx uses each value's integer position as an index into audioClips, so this order must match
/// the clip array. PlayRandomSfx picks from consecutive values, between a start and an end value
/// inclusive.
/// </summary>
public enum FinalSceneSFX
{
	AmuletDoPieca,
	Fail,
	Kula_Uderza_Pajak,
	Kula_Uderza_Roslina,
	Kula_Uderza_Violett,
	Kula_Zamrozona,
	Kula_Przpompowanie,
	Kula_Uderza_Pajak2,
	Kula_Uderza_Roslina2,
	Kula_Uderza_Violett2_1,
	Kula_Uderza_Violett2_2,
	Kula_Uderza_Violett2_3,
	Kula_Zderzenie,
	Bariera,
	Pajak_Krzyk,
	Pajak_Kula,
	Pajak_Siec,
	Pajak_Smiech1,
	Pajak_Smiech2,
	Pajak_WdrapujeSie,
	Pajak_RzucaKula,
	Pajak_RzucaSiec,
	Pajak_RzucaSiec2,
	Pajak_Kula2,
	Pajak_Zjezdza,
	Pajak_Zjezdza2,
	Pompowanie,
	Violett_Strzela_Kula,
	Violett_Strzela_Kula_2,
	Violett_Strzela_Kula_3,
	Violett_Strzela_Kula_4,
	Violett_Strzela_Kula_5,
	Violett_Kula,
	Violett_Poziom,
	Violett_WyczerpanaBariera,
	Violett_Zamrozenie,
	ForceFieldOn,
	ForceFieldoff,
	METELA,
	BOMKA_WYLACZ
}

[Flags]
public enum ObjectFindType : byte
{
	None            = 0x00,

	Item            = 1 << 0,
	SceneGameObject = 1 << 1,
	Model           = 1 << 2,


	Any             = 0xFF,
}

public interface IIdleBehaviour
{
	NPCIdleSettings[] idleSettings { get; }
	NPCIdleState idleState { get; }

	void StartIdle(string schemeName = null);
	void StopIdle();
}

public enum NPCIdleState
{
	Disabled,
	Idle,
	TransitionToIdle,
	NoIdle,
	TransitionToNoIdle
}

public interface IAnimateKeyFrame
{
	void Start();
	void Stop();

	bool/*Repeat*/ Update();

	int GetId();
}

public interface IUseCamera
{
	void SetCamera();
	void SetCamera(Camera c);
	Camera RenderCamera { get; set; }
}


public interface IRequirement
{
	bool Evaluate();
}

public enum JumpDirection
{
	DIRECTION_JUMP_IN,
	DIRECTION_JUMP_OUT
}
public enum ForceJumpDirection
{
	DIRECTION_AB,
	DIRECTION_BA
}

public enum LockingAntState
{
	LOCK,
	ANNOYED,
	WALK_TO_PASS,
	PASS,
	WALK_TO_LOCK,
	WALK_TO_LOCK2,
	LOCK2,
	LOCK3
}

public interface ITextureLoader
{
	void OnLevelWasUnloaded();
}

[Flags]
public enum GamePlatform
{
	Standalone      = 1 << 0,
	PC              = 1 << 1 | Standalone,
	Mac             = 1 << 2 | Standalone,
	Linux           = 1 << 3 | Standalone,
	Android         = 1 << 4 ,
	IOS             = 1 << 5 ,
	Blackberry      = 1 << 6 ,
	WP8             = 1 << 7 ,
	Windows8        = 1 << 8 ,
	Steam           = 1 << 9 ,
	NSwitch         = 1 << 10 ,

	SteamPC         = Steam | PC,
	SteamMac        = Steam | Mac, 
	SteamLinux      = Steam | Linux,
}

public interface IPlatform
{
	GamePlatform Platform { get; }

	bool IsPlatform(GamePlatform platform);

	PlatformStatus Status { get; }

	event GameShutdownEventHandler GameShutdown;

	void Initialize(Action<bool> initComplete = null);
	void Shutdown();

	void SignOut();
	void Authenticate(Action<bool> authComplete = null);
	bool AuthenticationInProgress { get; }

	void ReadAchievements(Action<bool> achieviementsRead = null);
	void SetAchievement(AchievementType achievement, Action<bool> achievementSendComplete = null, bool state = true);
	void ResetAchievements(Action<bool> resetComplete = null);

	IPlatformAchievement[] GetAchievements();
	int GetAchivementsCount();

	string GetSaveGameFilePath(int slot, bool temp = false);
	string GetViolettPrefsPath(bool temp = false);

	string[] GetSaveGamesFiles();

	bool IsFileExists(string filePath);
	bool ReadFile(string filePath, out byte[] data);
	bool WriteFile(string filePath, byte[] data);

	void DeleteFile(string filePath);
	void MoveFile(string srcFilePath, string dstFilePath);
	void CopyFile(string srcFilePath, string dstFilePath);

	bool ShouldWriteTempFirst { get; }
	bool EnableTheadedSave    { get; }

	MovieQuality MovieQuality { get; }

	bool OpenURL(string url);

	int Language { get; } // System language
}

public interface IPlatformAchievement
{
	AchievementType type { get; set; }
	string id { get; set; }
	string name { get; set; }
	string desc { get; set; }
	uint time { get; set; }
	bool achieved { get; set; }

	string log { get; }
}

public delegate void GameShutdownEventHandler();

public enum MovieQuality
{
	Low,  // 720p
	High
}

public enum InputType
{
	None,
	Mouse,
	Touch,
	Gamepad
}

public enum GestureType
{
	TouchDown, // Any part of the axis
	TouchUp, // Any part of the axis
	DoubleTap, // Any part of the axis
	LongTap, // Any part of the axis
	Swipe, // Axis left,right,up,down
	Pinch // Axis = out,in
}

public enum InputPhase
{
	InputBegan,
	InputEnded,
	InputFocusOn,
	InputFocusOff,

	FocusOn,
	FocusOff
}

public enum InputMode
{
	MouseAndKeyboard,
	GamePad
}

[Flags]
public enum HintCutsceneFlags
{
	None            = 0     ,
	CursorInfo      = 1 << 0, // Ger rid of default cursor info
	AllowInputHint  = 1 << 1,
	AllowUseHint    = 1 << 2,
	AllowHelpHint   = 1 << 3,
	AllowGamePadHint = 1 << 4,
}

[Flags]
public enum HeroGlobalCutsceneFlags
{
	None                       = 0,
	AllowViolettHmmCutscene    = 1 << 0,
	AllowViolettUseWithHmmCutscene = 1 << 1,
	AllowViolettNoNoCutscene   = 1 << 2,
}

public enum GamepadHintMode
{
	Click,
	Swipe
}

public enum MewaColor
{
	Green = 1,
	Pink,
	Yellow,
}

public static class NPCClip
{
	public const int
		Default = 1,
		Violett_Yupi = 2,
		Violett_ForceCharge = 3,
		Violett_Run = 4,
		Violett_Biblioteka_DoskokDoDrabiny = 11,
		Violett_Biblioteka_Chowanego = 12,
		Violett_Biblioteka_WchodzenieNaKlocek = 13,
		Violett_Biblioteka_WchodzenieNaKlocekReverse = 14,
		Violett_Wieliczka_JumpScary = 16,
		Violett_Ciaganie_Za_Sznurki = 20,
		Violett_Lazienka_KurekKranOpen = 21,
		Violett_Lazienka_Granie_Flet = 22,
		Violett_Lazienka_Wioslowanie = 23,
		Violett_Lazienka_OdpedzanieRekina = 24,
		Violett_Lazienka_Szarpanie = 25,
		Violett_Po_Drabine_Do_Gory = 26,
		Violett_Lazienka_Skok = 27,
		Violett_Po_Drabine_Na_Dol = 28,
		Violett_Walk_Loop = 29,
		Violett_Uklon = 30,
		Violett_Termity_WciaganieDrabiny = 31,
		Violett_Rasputin_OtwieraKlodke = 32,
		Violett_Rasputin_ZabierzMedal = 33,
		Violett_Rasputin_WajchaOn = 34,
		Violett_Rasputin_WajchaOff = 35,
		Violett_DrabinaSpada = 36,
		Violett_Czajnik_LyzkaPoke = 40,
		Violett_Czajnik_LyzkaPunch1 = 41,
		Violett_Czajnik_LyzkaPunch2 = 42,
		Violett_Czajnik_LyzkaPunch3 = 43,
		Violett_Czajnik_KorekPull = 44,
		Violett_Czajnik_KorekPush = 45,
		Violett_RollBack = 46,
		Violett_RollBackStand = 47,
		Violett_Czajnik_SchodyWchodzenie_Loop = 48,
		Violett_Czajnik_SchodySchodzenie_Loop = 49,
		Violett_Pick = 50,
		Violett_PickDown = 51,
		Violett_PickUp = 52,
		Violett_Nope1 = 53,
		Violett_Nope2 = 54,
		Violett_Speak1 = 55,
		Violett_Speak2 = 56,
		Violett_Speak3 = 57,
		Violett_Speak4 = 58,
		Violett_Hmm = 59,
		Violett_ForceMove2 = 60,
		Violett_ForceMove1 = 61,
		Violett_ChwastRosnie = 62,
		Violett_ForceJumpStart = 63,
		Violett_ForceJumpLand = 64,
		Violett_SchodyWchodzenie = 65,
		Violett_SchodySchodzenie = 66,
		Violett_ForceFlip = 67,
		Violett_ForceFlipReverse = 68,
		Violett_ForceSwtich = 69,
		Violett_ForceSwtichReverse = 70,
		Violett_ChwytanieLiny_Prawo = 71,
		Violett_ChwytanieLiny_Lewo = 72,
		Violett_DrabinaPoziomo = 73,
		Violett_180 = 74,
		Violett_Zegar_LapanieRobaka = 81,
		Violett_Zegar_WskazanieDeski = 82,
		Violett_Wyspa_SkokZLodki = 83,
		Violett_Wyspa_SkokDoLodki = 84,
		Violett_Wyspa_Lodka_Wioslowanie = 85,
		Violett_Wyspa_Lodka_Idle = 86,
		Violett_Wyspa_Statek_Idle1 = 87,
		Violett_Wyspa_Statek_Idle2 = 88,
		Violett_Kuchnia_Szarpanie = 90,
		Violett_Kuchnia_Pukanie = 91,
		Violett_Ogrod_OtwieranieKrasnala = 92,
		Violett_Ogrod_OdkrecanieKrasnala = 93,
		Violett_Ogrod_Wedka = 94,
		Violett_Ogrod_Skok = 95,
		Violett_Budowa_Wajcha_Lewo = 100,
		Violett_Budowa_Wajcha_Prawo = 101,
		Violett_Budowa_Pilka = 102,
		Violett_Budowa_Siatka = 103,
		Violett_TestAnimation = 99,



		Pajak_Walk = 100,
		Pajak_Zjazd = 101,
		Pajak_Death = 102,
		Pajak_ZjazdDeath = 103,
		Violett_Bawialnia_Train_Idle = 110,
		Violett_Bawialnia_Train_Jump = 111,
		Violett_Bawialnia_Train_Jump_Off = 112,
		Violett_Bawialnia_Train_Jump_Gwizdek = 113,
		Violett_Wulkan_Drabina_Up_Loop = 120,
		Violett_Wulkan_Drabina_Down_Loop = 121,
		Violett_Armata_Pull_Shot = 122,
		Violett_Stalagnat_PodajeZupe = 130,
		Violett_Stalagnat_Lot = 131,
		Violett_Stalagnat_LotEnd = 132,
		Violett_Stalagnat_ZupaIdle = 133,
		Violett_Stalagnat_Przycisk = 134,
		Violett_Stalagnat_Wajcha = 135,
		Violett_Stalagnat_LadderOn = 136,
		Violett_Stalagnat_LadderOff = 137,


		Violett_Use = 150,
		Violett_Pukanie = 151,
		Violett_Wskazywanie = 152,
		Violett_Samolot_Wsiadanie = 160,
		Violett_Samolot_Latanie = 161,
		Violett_Samolot_Odpedzanie = 162,
		Violett_Samolot_Wysiadanie = 163,
		Violett_Samolot_Lot = 164;

	public const int
		Mol_Fly = 1,
		Mol_TakeBox = 2,
		Mol_FlyWithBox = 3,
		Mol_PutBox = 4,
		Mol_Runing = 5,
		Mol_sitting = 6,
		Mol_Eating = 7,
		Mol_Wychylenie = 8,
		Mol_Hide = 9;

	public const int
		Krab_idle = 1,
		Krab_walk = 2,
		Krab_na_wedce = 3,
		Krab_speak = 4;

	public const int
		Slimak_idle = 1,
		Slimak_walk = 2,
		Slimak_speak = 3,
		Slimak_odganianie = 4,
		Slimak_podaje = 5,
		Slimak_lowi = 6,
		Slimak_wyciaga = 7;
}

public static class NPCPath
{
	public const int
		Mol1_chowaSie = 0,
		Mol2_chowaSie = 1,
		Mol3_chowaSie = 2,
		Mol1_naObiad = 3,
		Mol2_naObiad = 4,
		Mol3_naObiad = 5;
}

public static class LazienkaCutscenes
{
	public const int
		violett_enter = 0,
		Power_Slot_1_Init = 1,
		Power_Slot_1_Click = 2,
		Power_Slot_2_Init = 3,
		Power_Slot_2_Click = 4,
		Tratwa_4_INIT = 5,
		Tratwa_5_INIT = 6,
		Tratwa_Use_Szczotka = 7,
		Zapalka_Pull_Run = 16,
		Zapalka_Pull = 15,
		Tratwa_Init = 8,
		Tratwa_Init_2 = 9,
		Szczotka_Init_Lay = 23,
		Szczotka_Init_Taken = 22,
		Szczotka_Ruszanie = 10,
		Szczotka_Pick = 24,
		Hak_Init = 11,
		Hak_Ruszanie = 12,
		Hak_Ruszanie_Swipe = 13,
		Violett_Default = 17,
		Violett_Telekineza = 14,
		Global_ViolettHmm = 70,
		Global_ViolettNoNo = 71,
		Klamerka_kot_Init = 34,
		Klamerka_kot_Move = 19,
		Klamerka_kot_Move_Run = 18,
		Klamerka_mysz_Move = 21,
		Klamerka_mysz_Move_Run = 20,
		Kartka_Init = 25,
		Kartka_Pick = 26,
		Kurek_Use_BareHands = 27,
		Szczotka_Use2 = 32,
		Szczotka_Use = 31,
		Umywalka_Init_2 = 30,
		Umywalka_Init_1 = 29,
		Umywalka_Init_0 = 28,
		Flet_Init = 33,
		Flet_Pick = 36,
		Sznur_ptaszek_fight = 35,
		Gwizdek_Init = 37,
		Gwizdek_Pick = 38,
		Flet_Use = 39,
		Przendza_Pick = 41,
		Przendza_Repair_Vanished = 40,
		Tratwa_INIT = 42,
		Swim_Soap = 44,
		Build_Raft = 43,
		SoapCoast_Enter = 47,
		MainCoast_Enter = 46,
		Swim_Back = 45,
		Ladder_Go_down = 48,
		exit1_now = 49,
		mirror_movie = 50,
		AMULET_INIT = 51,
		AIR_INIT_1 = 52,
		AIR_TAKE_1 = 53,
		AIR_INIT_2 = 54,
		AIR_TAKE_2 = 55,
		AIR_INIT_3 = 56,
		AIR_TAKE_3 = 57,
		WATER_INIT_1 = 58,
		WATER_TAKE_1 = 59,
		WATER_INIT_2 = 60,
		WATER_TAKE_2 = 61,
		WATER_INIT_3 = 62,
		WATER_TAKE_3 = 63,
		FLORA_INIT_1 = 64,
		FLORA_TAKE_1 = 65,
		FLORA_INIT_2 = 66,
		FLORA_TAKE_2 = 67,
		FLORA_INIT_3 = 68,
		FLORA_TAKE_3 = 69;
}

public static class KuchniaCutscenes
{
	public const int
		Global_ViolettNoNo = 1,
		Global_ViolettHmm = 0,
		Pajak_Click = 2,
		KuchniaSamowarUse = 3,
		NozInit = 36,
		NozKlik = 4,
		KlinInit = 38,
		KlinKlik = 5,
		Kurek_Init_Closed = 43,
		Kurek_Init_Opened = 44,
		Kurek_Open = 7,
		Kurek_Close = 8,
		Kurek_Stuck = 6,
		KloszInit = 49,
		KloszKlikClosed = 9,
		KloszOpen = 10,
		JagodyInit = 50,
		JagodyKlik = 11,
		TruskawkaInit = 55,
		TruskawkaKlik = 12,
		KredkiInit = 56,
		KredkiSzarpanie = 13,
		KredkiDown = 14,
		Sygnet_Init = 57,
		Sygnet_Take = 16,
		Sygnet_UP = 15,
		Wiszace_1_Init = 37,
		Wiszace_1_Klik = 17,
		Wiszace_2_Klik = 18,
		Wiszace_3_Klik = 19,
		Wiszace_4_Klik = 20,
		Wiszace_5_Klik = 21,
		Wiszace_6_Klik = 22,
		RotateToRope = 23,
		RopeBounce = 24,
		KartkaInit = 58,
		Kartka_Klik = 25,
		KuchniaDziuraInit = 35,
		KuchniaDziuraKlik = 26,
		KuchniaKlapaInit = 34,
		KuchniaKlapaKlik = 27,
		Wajcha_1_Init = 52,
		KuchniaWajcha_1_Klik = 28,
		Wajcha_2_Init = 53,
		KuchniaWajcha_2_Klik = 29,
		Wajcha_3_Init = 54,
		KuchniaWajcha_3_Klik = 30,
		KuchniaExitPodlogaInit = 31,
		Exit_Budowa = 71,
		KuchniaExitDziuraInit = 32,
		Exit_Rury = 72,
		SchodyKuchniaInit = 33,
		Wlacznik_1_Init = 39,
		Wlacznik_1_KlikOFF = 103,
		Wlacznik_1_KlikON = 104,
		Wlacznik_2_Init = 40,
		Wlacznik_2_KlikOFF = 105,
		Wlacznik_2_KlikON = 106,
		Wlacznik_3_Init = 41,
		Wlacznik_3_KlikOFF = 107,
		Wlacznik_3_KlikON = 108,
		Wlacznik_4_Init = 42,
		Wlacznik_4_KlikOFF = 109,
		Wlacznik_4_KlikON = 110,
		Strumien_OFF = 46,
		Strumien_ON = 45,
		Woda_OFF = 48,
		Woda_ON = 47,
		KluczInit = 51,
		violett_loading = 60,
		violett_enter_2 = 59,
		Violett_enter_7 = 61,
		Violett_enter_17 = 62,
		Violett_enter_18 = 63,
		Violett_enter_13 = 65,
		Violett_Enter_Default = 64,
		Violett_Schody_OnEnter = 66,
		Violett_SchodyCien = 67,
		Exit_Zegar = 68,
		Exit_Labirynt = 69,
		ExitToWieza = 70,
		DodajSygnety = 74,
		Szuflady_Play = 111,
		KameraZoomOut = 132,
		DodajNaszyjniki = 75,
		NaladujNaszyjniki = 76,
		ChceJagodyQuest = 73,
		AIR_INIT_1 = 77,
		AIR_TAKE_1 = 78,
		AIR_INIT_2 = 79,
		AIR_TAKE_2 = 80,
		AIR_INIT_3 = 81,
		AIR_TAKE_3 = 82,
		FLORA_INIT_1 = 83,
		FLORA_TAKE_1 = 84,
		FLORA_INIT_2 = 85,
		FLORA_TAKE_2 = 86,
		FLORA_INIT_3 = 87,
		FLORA_TAKE_3 = 88,
		FLORA_INIT_4 = 89,
		FLORA_TAKE_4 = 90,
		FLORA_4_UP = 101,
		FLORA_INIT_5 = 91,
		FLORA_TAKE_5 = 92,
		FLORA_5_UP = 102,
		WATER_INIT_1 = 93,
		WATER_TAKE_1 = 94,
		WATER_INIT_2 = 95,
		WATER_TAKE_2 = 96,
		WATER_INIT_3 = 97,
		WATER_TAKE_3 = 98,
		WATER_INIT_4 = 99,
		WATER_TAKE_4 = 100,
		Szuflada_1_OpenHmm = 133,
		Szuflada_1_CloseHmm = 134,
		Szuflada_1_Open = 112,
		Szuflada_1_Close = 113,
		Szuflada_2_OpenHmm = 135,
		Szuflada_2_CloseHmm = 136,
		Szuflada_2_Open = 114,
		Szuflada_2_Close = 115,
		Szuflada_3_OpenHmm = 137,
		Szuflada_3_CloseHmm = 138,
		Szuflada_3_Open = 116,
		Szuflada_3_Close = 117,
		Szuflada_4_OpenHmm = 139,
		Szuflada_4_CloseHmm = 140,
		Szuflada_4_Open = 118,
		Szuflada_4_Close = 119,
		Szuflada_5_OpenHmm = 141,
		Szuflada_5_CloseHmm = 142,
		Szuflada_5_Open = 120,
		Szuflada_5_Close = 121,
		Szuflada_6_OpenHmm = 143,
		Szuflada_6_CloseHmm = 144,
		Szuflada_6_Open = 122,
		Szuflada_6_Close = 123,
		Szuflada_7_OpenHmm = 145,
		Szuflada_7_CloseHmm = 146,
		Szuflada_7_Open = 124,
		Szuflada_7_Close = 125,
		Szuflada_8_OpenHmm = 147,
		Szuflada_8_CloseHmm = 148,
		Szuflada_8_Open = 126,
		Szuflada_8_Close = 127,
		Szuflada_9_OpenHmm = 149,
		Szuflada_9_CloseHmm = 150,
		Szuflada_9_Open = 128,
		Szuflada_9_Close = 129,
		Szuflada_10_OpenHmm = 151,
		Szuflada_10_CloseHmm = 152,
		Szuflada_10_Open = 130,
		Szuflada_10_Close = 131,
		Gasienic_Init = 153,
		GasienicaTalk_FirstTalk = 154,
		GasienicaTalk_Naszyjniki = 155,
		GasienicaTalk_jagody = 156,
		GasienicaNieGada = 157,
		GasienicaSygnet = 158,
		KuchniaSzuflada_Init = 159,
		KuchniaSzuflada_Klik = 160,
		KuchniaGuzik_Init = 161,
		KuchniaGuzik_Klik = 162,
		KuchniaDzbanek_Init = 163,
		KuchniaDzbanek_Klik = 164,
		Kurek_2_Start = 165,
		Kurek_2_End = 166,
		Kurek_2_Rotate1 = 167,
		Kurek_2_Rotate2 = 168;
}
public static class LabiryntCutscenes
{
	public const int
		Global_ViolettNoNo = 1,
		Global_ViolettHmm = 0,
		violett_enter = 2,
		Violett_enter_LOAD = 3,
		walk_door02 = 4,
		walk_door04 = 5,
		walk_door05 = 6,
		walk_door06 = 7,
		walk_door07 = 8,
		walk_doorA0 = 9,
		walk_doorA1 = 10,
		walk_doorB0 = 11,
		walk_doorB1 = 12,
		walk_doorC0 = 13,
		walk_doorC1 = 14,
		walk_doorD0 = 15,
		walk_doorD1 = 16,
		walk_doorF0 = 17,
		walk_doorF1 = 18,
		walk_doorJ0 = 19,
		walk_doorJ1 = 20,
		walk_doorU0 = 21,
		walk_doorU1 = 22,
		walk_doorR0 = 23,
		walk_doorR1 = 24,
		walk_doorZ0 = 25,
		walk_doorZ1 = 26,
		kartka_INIT = 27,
		podnies_kartke = 28,
		AIR_INIT_1 = 29,
		AIR_TAKE_1 = 30,
		AIR_INIT_2 = 31,
		AIR_TAKE_2 = 32,
		AIR_INIT_3 = 33,
		AIR_TAKE_3 = 34,
		FLORA_INIT_1 = 35,
		FLORA_TAKE_1 = 36,
		FLORA_INIT_2 = 37,
		FLORA_TAKE_2 = 38,
		FLORA_INIT_3 = 39,
		FLORA_TAKE_3 = 40,
		WATER_INIT_1 = 41,
		WATER_TAKE_1 = 42,
		WATER_INIT_2 = 43,
		WATER_TAKE_2 = 44,
		WATER_INIT_3 = 45,
		WATER_TAKE_3 = 46,
		Safe1Enter = 48,
		Safe1Click = 47,
		Safe2Enter = 50,
		Safe2Click = 49,
		Safe3Enter = 52,
		Safe3Click = 51,
		Safe4Enter = 54,
		Safe4Click = 53,
		Safe5Enter = 56,
		Safe5Click = 55,
		Safe6Enter = 58,
		Safe6Click = 57,
		Safe7Enter = 60,
		Safe7Click = 59,
		Safe8Enter = 62,
		Safe8Click = 61,
		Sygnet2Enter = 64,
		Sygnet2_Click = 63;
}
