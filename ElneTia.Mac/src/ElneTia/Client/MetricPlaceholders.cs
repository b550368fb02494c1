namespace ElneTia.Client
{
    /// <summary>
    /// What a metric shows while it has no value.
    /// </summary>
    public static class MetricPlaceholders
    {
        public const string Dashes = "--";
    }
}
