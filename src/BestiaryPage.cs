/// <summary>
/// Bestiary pages numbered 0 to 20; `Start` is page zero and the creature pages follow from 1.
/// </summary>
public enum BestiaryPage
{
    Start = 0,
    Fairies = 1,
    Pinchers = 2,
    HerSpiderness = 3,
    Bookwordm = 4,
    Marmoles = 5,
    Swans = 6,
    WeEvil = 7,
    Cockroaches = 8,
    Termites = 9,
    HauntedKettle = 10,
    Gnomes = 11,
    Frogs = 12,
    Mouse = 13,
    Snails = 14,
    BearedTurtle = 15,
    CrystalKontter = 16,
    JeavelsomeBeaver = 17,
    Cuckoo = 18,
    Grasshopper = 19,
    Catepillars = 20
}
