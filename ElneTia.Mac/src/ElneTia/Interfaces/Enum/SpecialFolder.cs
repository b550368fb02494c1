namespace ElneTia.Interfaces.Enum
{
    /// <summary>
    /// The folders the program keeps its files in.
    /// </summary>
    public enum SpecialFolder
    {
        ApplicationData
    }
}
