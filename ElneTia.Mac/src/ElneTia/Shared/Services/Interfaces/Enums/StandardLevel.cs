namespace ElneTia.Shared.Services.Interfaces.Enums
{
    /// <summary>
    /// The trainer's own load levels; the level controls cast their 0 to 10 values to these.
    /// </summary>
    public enum StandardLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8,
        Level9 = 9,
        Level10 = 10
    }
}
