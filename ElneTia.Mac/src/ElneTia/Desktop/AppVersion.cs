namespace ElneTia.Desktop
{
    /// <summary>
    /// The running build's version, set by the host when the program starts.
    /// </summary>
    public static class AppVersion
    {
        public static string BuildVersion { get; set; }
    }
}
