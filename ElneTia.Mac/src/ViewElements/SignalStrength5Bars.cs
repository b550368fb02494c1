namespace ElneTia.Mac.ViewElements
{
    /// <summary>
    /// How many of the five signal bars are lit, ordered from weakest to strongest. The default
    /// value lies below Bar1 and lights none.
    /// </summary>
    public enum SignalStrength5Bars
    {
        Bar1 = 1,
        Bar2,
        Bar3,
        Bar4,
        Bar5
    }
}
