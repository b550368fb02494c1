namespace ElneTia.Interfaces
{
    /// <summary>
    /// Writes lines to the program's log file, each tagged with its source.
    /// </summary>
    public interface IFileLogger
    {
        void WriteLine(string message, string source);
    }
}
