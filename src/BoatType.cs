public enum BoatType
{
    Grasshopper = 0,
    Small = 1,
    Unknown = 2
}
