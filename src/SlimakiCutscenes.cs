/// <summary>
/// Assigns each story event of this scene a unique integer from 0 through 91, so 92 is the next
/// free value. Related entries are scattered in value, and several names differ only by a letter or
/// suffix, so compare numbers rather than relying on neighbouring lines. Because the members are
/// const, a renumbered value only reaches callers once they are recompiled.
/// </summary>
public static class SlimakiCutscenes
{
	public const int WEJSCIE_Z_BUDOWY_DO_SLIMAKI_INIT = 0;
	public const int WEJSCIE_Z_STALAGNAT_DO_SLIMAKI_INIT = 1;
	public const int Wyjscie_slimaki_do_budowa_TAKE = 2;
	public const int Wyjscie_slimaki_do_stalagnat7_TAKE = 3;
	public const int Slimor_kucharz_16_TALK = 4;
	/// <summary>
	/// The USE entries with a trailing lowercase letter are separate ids one below the plain ones:
	/// FASOLAa is 49 and FASOLA 50, JAGODAc 52 and JAGODA 53, KRABb 54 and KRAB 55.
	/// </summary>
	public const int Zupa_16_USE_KRABb = 54;
	public const int Zupa_16_USE_JAGODAc = 52;
	public const int Zupa_16_USE_FASOLAa = 49;
	public const int Krab_A_16_INIT = 5;
	public const int Krab_A_16_BEZ_WEDKI_CLICK = 6;
	public const int Krab_A_16_Z_WEDKA_CLICK = 8;
	public const int Zlowiony = 9;
	public const int Krab_C_16_Ucieka = 7;
	public const int Menazka_16_INIT = 10;
	public const int Menazka_16_CLICK = 11;
	public const int AIR_INIT_1 = 12;
	public const int AIR_TAKE_1 = 13;
	public const int AIR_INIT_2 = 14;
	public const int AIR_TAKE_2 = 15;
	public const int AIR_INIT_3 = 16;
	public const int AIR_TAKE_3 = 17;
	public const int AIR_INIT_4 = 18;
	public const int AIR_TAKE_4 = 19;
	public const int AIR_INIT_5 = 20;
	public const int AIR_TAKE_5 = 21;
	public const int FLORA_INIT_1 = 22;
	public const int FLORA_TAKE_1 = 23;
	public const int FLORA_INIT_2 = 24;
	public const int FLORA_TAKE_2 = 25;
	public const int FLORA_INIT_3 = 26;
	public const int FLORA_TAKE_3 = 27;
	public const int FLORA_INIT_4 = 28;
	public const int FLORA_TAKE_4 = 29;
	public const int WATER_INIT_1 = 30;
	public const int WATER_TAKE_1 = 31;
	public const int WATER_INIT_2 = 32;
	public const int WATER_TAKE_2 = 33;
	public const int WATER_INIT_3 = 34;
	public const int WATER_TAKE_3 = 35;
	public const int WATER_INIT_4 = 36;
	public const int WATER_TAKE_4 = 37;
	public const int Pranie_lewe_16_Init = 38;
	public const int Pranie_lewe_16_Spawned_CLICK = 39;
	/// <summary>
	/// The wojak entries run 40 to 44, but na_zwiad is 42, ze_zwiadu 43 and koniec_zwiadu 44, so
	/// listing order and value order differ.
	/// </summary>
	public const int Slimor_wojak_na_zwiad_patrolling = 40;
	public const int Slimor_wojak_na_zwiad_patrolling_start = 41;
	public const int Slimor_wojak_koniec_zwiadu = 44;
	public const int Slimor_wojak_ze_zwiadu = 43;
	public const int Slimor_wojak_na_zwiad = 42;
	public const int Zupa_16_INIT = 45;
	public const int Zupa_16_Click = 51;
	public const int Zupa_16_USE_FASOLA = 50;
	public const int Zupa_16_USE_JAGODA = 53;
	public const int Zupa_16_USE_KRAB = 55;
	public const int Pokaz_menazke = 56;
	/// <summary>
	/// Zupa_fasola, Zupa_jagoda and Zupa_krab INIT are 46, 47 and 48; the Podnies entries for
	/// fasole, jagody and kraba are 82, 83 and 84, declared in reverse.
	/// </summary>
	public const int Zupa_fasola_16_INIT = 46;
	public const int Zupa_jagoda_16_INIT = 47;
	public const int Zupa_krab_16_INIT = 48;
	public const int Slimor_wedkarz_16_INIT = 57;
	public const int Slimor_wedkarz_16_TALK_0 = 59;
	public const int Slimor_wedkarz_16_dajemy_wedke_ONUSE = 58;
	public const int Kartka_16_INIT_0 = 60;
	public const int Kartka_16_TAKE_1 = 61;
	public const int Wedka_na_scenie_16_INIT_1 = 62;
	public const int Wedka_na_scenie_16_INIT_2 = 63;
	public const int Wedka_na_scenie_16_NotEnabled_CLICK = 64;
	public const int Wedka_na_scenie_16_Spawned_CLICK = 65;
	public const int Wedka_slimaka_INIT_0 = 66;
	public const int Wedka_slimaka1_INIT_1 = 67;
	public const int Podnies_kraba = 84;
	public const int Podnies_jagody = 83;
	public const int Podnies_fasole = 82;
	public const int Obszar2_buta_16_INIT_1 = 68;
	public const int Obszar2_buta_16_CLIK = 69;
	/// <summary>
	/// Each of these five objects has an action id equal to its INIT plus 5, from Schowek_w_grzybie
	/// at 70 and 75 to Drzwiczki_2 at 74 and 79.
	/// </summary>
	public const int Schowek_w_grzybie_16_INIT = 70;
	public const int Schowek_w_grzybie_16 = 75;
	public const int Schowek_statek_16_INIT = 71;
	public const int Schowek_statek_16 = 76;
	public const int Schowek_roslina_16_INIT = 72;
	public const int Schowek_roslina_16 = 77;
	public const int Drzwiczki_16_INIT = 73;
	public const int Drzwiczki_16 = 78;
	public const int Drzwiczki_2_16_INIT = 74;
	public const int Drzwiczki_2_16_CLICK = 79;
	public const int Global_ViolettHmm = 80;
	public const int Global_ViolettNoNo = 81;
	/// <summary>
	/// Drzwi_Lewe_n and Drzwi_Right_n sit on adjacent values after Drzwi_INIT at 85: Lewe is 84
	/// plus 2n and Right is 85 plus 2n, so pair 3 is 90 and 91.
	/// </summary>
	public const int Drzwi_INIT = 85;
	public const int Drzwi_Lewe_1 = 86;
	public const int Drzwi_Right_1 = 87;
	public const int Drzwi_Lewe_2 = 88;
	public const int Drzwi_Right_2 = 89;
	public const int Drzwi_Lewe_3 = 90;
	public const int Drzwi_Right_3 = 91;
}
