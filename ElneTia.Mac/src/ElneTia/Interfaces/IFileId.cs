namespace ElneTia.Interfaces
{
    /// <summary>
    /// Names a file kept by the file store: the folder (container) it sits in and its name there.
    /// </summary>
    public interface IFileId
    {
        string Container { get; }

        string Name { get; }
    }
}
