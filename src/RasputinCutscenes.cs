/// <summary>
/// Gives every story event of this scene a distinct integer id covering 0 through 131 with none
/// repeated, so 132 is the next free value. Most Init ids, 123 to 131, sit after all other entries
/// rather than beside their Click partners, so neighbours in the source are often far apart in
/// value. Changing any number affects callers that compare against it, since const values are
/// compiled into them.
/// </summary>
public static class RasputinCutscenes
{
	public const int Global_ViolettHmm = 0;
	public const int Global_ViolettNoNo = 1;
	public const int BramaInit = 124;
	public const int BramaClick = 2;
	public const int RasputinMedal_Init = 125;
	public const int RasputinMedal_Click = 3;
	public const int RasputinMedal_Click_NaDole = 4;
	public const int Wajcha_Init = 123;
	public const int Wajcha_Click_1 = 5;
	public const int Wajcha_Click_2 = 6;
	public const int RasputinKartkaInit = 126;
	public const int RasputinKartkaClick = 7;
	public const int KaraluchyKartkaInit = 127;
	public const int KaraluchyKartkaClick = 8;
	public const int KluczZwyklyInit = 128;
	public const int KluczZwyklyPick = 9;
	public const int Kladka_1_Init = 129;
	public const int Kladka_1_Click = 10;
	public const int Kladka_2_Init = 130;
	public const int Kladka_2_Click = 11;
	public const int Kladka_3_Init = 131;
	public const int Kladka_3_Click = 12;
	public const int Balony_1Init = 13;
	public const int Balony_1Click = 14;
	public const int Balony_2Init = 15;
	public const int Balony_2Click = 16;
	public const int Balony_3Init = 17;
	public const int Balony_3Click = 18;
	/// <summary>
	/// Each padlock colour has Init, Click and Use ids, with Click one below Init and Use one
	/// above; Zielona is 19, 20 and 21.
	/// </summary>
	public const int KlodkaZielonaInit = 20;
	public const int KlodkaZielona_Click = 19;
	public const int KlodkaZielonaUse = 21;
	public const int KlodkaRozowaInit = 23;
	public const int KlodkaRozowa_Click = 22;
	public const int KlodkaRozowaUse = 24;
	public const int KlodkaNiebieskaInit = 26;
	public const int KlodkaNiebieska_Click = 25;
	public const int KlodkaNiebieskaUse = 27;
	public const int KluczZielonyInit = 28;
	public const int KluczZielonyPick = 29;
	public const int KluczNiebieskiInit = 30;
	public const int KluczNiebieskiPick = 31;
	/// <summary>
	/// KluczRozowy alone has two Init ids, 32 and 33, before its Pick at 34.
	/// </summary>
	public const int KluczRozowyInit = 32;
	public const int KluczRozowyInit_2 = 33;
	public const int KluczRozowyPick = 34;
	public const int Violett_Enter_Scene = 35;
	/// <summary>
	/// Area_1_Enter and Area_Mostek_Enter are 38 and 39, numbered after the two exits at 36 and 37
	/// though declared before them.
	/// </summary>
	public const int Area_1_Enter = 38;
	public const int Area_Mostek_Enter = 39;
	public const int ExitToZegar = 36;
	public const int ExitToOgrod = 37;
	/// <summary>
	/// SetLayer ids follow a formula from the layer number n in 1 to 13: the False id is 75 plus n
	/// and the True id, further down, is 62 plus n. For layer 7 that gives 82 and 69.
	/// </summary>
	public const int SetLayer_4_False = 79;
	public const int SetLayer_5_False = 80;
	public const int SetLayer_6_False = 81;
	public const int SetLayer_1_False = 76;
	public const int SetLayer_2_False = 77;
	public const int SetLayer_3_False = 78;
	public const int SetLayer_7_False = 82;
	public const int SetLayer_11_False = 86;
	public const int SetLayer_12_False = 87;
	public const int SetLayer_13_False = 88;
	public const int SetLayer_8_False = 83;
	public const int SetLayer_9_False = 84;
	public const int SetLayer_10_False = 85;
	public const int SetLayer_13_True = 75;
	public const int SetLayer_4_True = 66;
	public const int SetLayer_5_True = 67;
	public const int SetLayer_6_True = 68;
	public const int SetLayer_1_True = 63;
	public const int SetLayer_2_True = 64;
	public const int SetLayer_3_True = 65;
	public const int SetLayer_10_True = 72;
	public const int SetLayer_11_True = 73;
	public const int SetLayer_12_True = 74;
	public const int SetLayer_7_True = 69;
	public const int SetLayer_8_True = 70;
	public const int SetLayer_9_True = 71;
	public const int Violett_MaHerbate = 40;
	public const int StraznikClick = 41;
	public const int StraznikOnUse = 42;
	public const int Rasputin_Init = 43;
	public const int Rasputin_Click = 44;
	public const int Rasputin_OnUse = 45;
	/// <summary>
	/// Portal ids run 46 to 62 in declaration order; X, Y, Z, H, L, U and O have two entries each,
	/// while R, Q and G have one.
	/// </summary>
	public const int Portal_X_1_Click = 46;
	public const int Portal_X_2_Click = 47;
	public const int Portal_Y_1_Click = 48;
	public const int Portal_Y_2_Click = 49;
	public const int Portal_Z_1_Click = 50;
	public const int Portal_Z_2_Click = 51;
	public const int Portal_H_1_Click = 52;
	public const int Portal_H_2_Click = 53;
	public const int Portal_L_1_Click = 54;
	public const int Portal_L_2_Click = 55;
	public const int Portal_U_1_Click = 56;
	public const int Portal_U_2_Click = 57;
	public const int Portal_O_1_Click = 58;
	public const int Portal_O_2_Click = 59;
	public const int Portal_R_1_Click = 60;
	public const int Portal_Q_1_Click = 61;
	public const int Portal_G_1_Click = 62;
	/// <summary>
	/// Element pickups pair INIT_n with TAKE_n one higher; AIR_INIT_n is 87 plus 2n, so AIR_INIT_3
	/// is 93 and AIR_TAKE_3 is 94.
	/// </summary>
	public const int AIR_INIT_1 = 89;
	public const int AIR_TAKE_1 = 90;
	public const int AIR_INIT_2 = 91;
	public const int AIR_TAKE_2 = 92;
	public const int AIR_INIT_3 = 93;
	public const int AIR_TAKE_3 = 94;
	public const int AIR_INIT_4 = 95;
	public const int AIR_TAKE_4 = 96;
	/// <summary>
	/// FLORA has no suffix 3, so FLORA_INIT_4 at 101 directly follows FLORA_TAKE_2 at 100.
	/// </summary>
	public const int FLORA_INIT_1 = 97;
	public const int FLORA_TAKE_1 = 98;
	public const int FLORA_INIT_2 = 99;
	public const int FLORA_TAKE_2 = 100;
	public const int FLORA_INIT_4 = 101;
	public const int FLORA_TAKE_4 = 102;
	public const int FLORA_INIT_5 = 103;
	public const int FLORA_TAKE_5 = 104;
	/// <summary>
	/// WATER_INIT_n is 103 plus 2n, so WATER_TAKE_5, the last element id, is 114.
	/// </summary>
	public const int WATER_INIT_1 = 105;
	public const int WATER_TAKE_1 = 106;
	public const int WATER_INIT_2 = 107;
	public const int WATER_TAKE_2 = 108;
	public const int WATER_INIT_3 = 109;
	public const int WATER_TAKE_3 = 110;
	public const int WATER_INIT_4 = 111;
	public const int WATER_TAKE_4 = 112;
	public const int WATER_INIT_5 = 113;
	public const int WATER_TAKE_5 = 114;
	public const int RasputinDeska_Init = 115;
	public const int RasputinDeska_Klik = 116;
	public const int RasputinGuzik_Init = 117;
	public const int RasputinGuzik = 118;
	public const int RasputinOkno_Init = 119;
	public const int RasputinOkno_Klik = 120;
	public const int RasputinSchowek_Init = 121;
	public const int RasputinSchowek_Klik = 122;
}
