namespace ElneTia.Mac
{
    /// <summary>
    /// Fixed sizes shared by views.
    /// </summary>
    public static class Layout
    {
        /// <summary>
        /// The power bar of the compact ride readout: 16 points high and, at its intrinsic 200-point
        /// width, 12.5 times as wide as high.
        /// </summary>
        public static class CyclingPowerBar
        {
            public const float Height = 16;
            public const float AspectRatio = 12.5f;
        }
    }
}
