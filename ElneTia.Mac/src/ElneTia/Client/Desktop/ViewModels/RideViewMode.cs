namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Full, FullWindow and Window are one mode: the window mode button sets FullWindow, the
    /// control bar highlights it as Window and the shell lays it out as Full.
    /// </summary>
    public enum RideViewMode
    {
        Full,
        FullWindow = Full,
        Window = Full,
        Minimal,
        Video,
        TextOverlay
    }
}
