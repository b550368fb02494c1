namespace ElneTia.Mac.ViewElements
{
    /// <summary>
    /// The glyph a VolumeIcon draws. Mid has no glyph of its own.
    /// </summary>
    public enum VolumeIconVolume
    {
        Low,
        Mid,
        Medium,
        High
    }
}
