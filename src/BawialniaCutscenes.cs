/*
 * Named cutscene ids for one location, listed by object rather than by number. Every value from 0
 * to 56 appears exactly once, so each name maps to a single id. Ids only mean something within
 * this table, since other tables reuse the same numbers for different names.
 */
using UnityEngine;

public static class BawialniaCutscenes
{
    public const int Global_ViolettNoNo = 1;
    public const int Global_ViolettHmm = 0;
    public const int DodajLizaka = 2;
    public const int KameraZoomOut = 3;
    public const int violett_enter = 4;
    public const int Amulet_Flora_Init = 5;
    /// <summary>
    /// An object's Take id is not next to its Init id: `Amulet_Flora_Init` is 5 but
    /// `Amulet_Flora_Take` is 25. A new constant must therefore be checked against every group for
    /// its number.
    /// </summary>
    public const int Amulet_Flora_Take = 25;
    public const int Podest_Init = 6;
    public const int Podest_Use = 37;
    public const int Ksiega_Init = 7;
    public const int Ksiega_Click = 8;
    public const int Kuchenka_Init = 9;
    public const int Kuchenka_Click = 10;
    public const int Palnik_1_Init = 11;
    public const int Palnik_1_Use = 33;
    public const int Palnik_2_Init = 12;
    public const int Palnik_2_Use = 34;
    public const int Palnik_3_Init = 13;
    public const int Palnik_3_Use = 35;
    public const int Palnik_4_Init = 14;
    public const int Palnik_4_Use = 36;
    public const int Lokomotywa_Init = 15;
    public const int Lokomotywa_Ride = 24;
    public const int Skrytka_1_Init = 16;
    public const int Skrytka_1_Click = 17;
    public const int Skrytka_2_Init = 18;
    public const int Skrytka_2_Click = 19;
    public const int Skrytka_3_Init = 20;
    public const int Skrytka_3_Click = 21;
    public const int Drabinka_Click = 22;
    public const int Drabinka_Lokomotywa_Ride = 23;
    public const int Jagody_Init = 26;
    public const int Jagody_Take = 27;
    public const int Gierka_use = 28;
    public const int Gierka_use_Hmmm = 29;
    public const int Semafor_Reset = 30;
    public const int Semafor_Use = 31;
    public const int Semafor_Stop = 32;
    public const int Exit_Click = 38;
    /// <summary>
    /// The AIR, WATER and FLORA pickups form one block from 39 to 56, alternating INIT and TAKE, so
    /// INIT ids are odd and each TAKE is its INIT plus one.
    /// </summary>
    public const int AIR_INIT_1 = 39;
    public const int AIR_TAKE_1 = 40;
    public const int AIR_INIT_2 = 41;
    public const int AIR_TAKE_2 = 42;
    public const int AIR_INIT_3 = 43;
    public const int AIR_TAKE_3 = 44;
    public const int WATER_INIT_1 = 45;
    public const int WATER_TAKE_1 = 46;
    public const int WATER_INIT_2 = 47;
    public const int WATER_TAKE_2 = 48;
    public const int WATER_INIT_3 = 49;
    public const int WATER_TAKE_3 = 50;
    public const int FLORA_INIT_1 = 51;
    public const int FLORA_TAKE_1 = 52;
    public const int FLORA_INIT_2 = 53;
    public const int FLORA_TAKE_2 = 54;
    public const int FLORA_INIT_3 = 55;
    public const int FLORA_TAKE_3 = 56;
}
