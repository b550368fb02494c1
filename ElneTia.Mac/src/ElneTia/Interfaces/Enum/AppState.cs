namespace ElneTia.Interfaces.Enum
{
    /// <summary>
    /// The state the app is in; the main screens are shown again after a ride only when Normal.
    /// </summary>
    public enum AppState
    {
        Normal
    }
}
