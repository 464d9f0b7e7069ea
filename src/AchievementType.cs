/// <summary>
/// Numbers achievements from 1 to 23, and `Last` is 24, one past the final one, so a loop from 1
/// while below `Last` visits each achievement once.
/// </summary>
public enum AchievementType
{
    MuchaUwieziona = 1,
    SkompletujBestiariusz = 2,
    DoTwarzywKasku = 3,
    ZegarMistrzyni = 4,
    KutyLeb = 5,
    PapuDlaSlimaka = 6,
    MocyPrzybywaj = 7,
    Modnisia = 8,
    BohaterskaViolett = 9,
    PokonalesPajeczyce = 10,
    TrzyLizaki = 11,
    WladcaMocyZiemii = 12,
    WladcaMocyWody = 13,
    WladcaMocyPowietrza = 14,
    WladcaZywiolow = 15,
    CzeladnikMocyZiemii = 16,
    CzeladnikMocyWody = 17,
    CzeladnikMocyPowietrza = 18,
    CzeladnikZywiolow = 19,
    DociekliwyKuchcik = 20,
    UpartaJakMol = 21,
    Tylko10Hintow = 22,
    BezHintow = 23,
    Last = 24
}
