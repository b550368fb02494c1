namespace ElneTia.Interfaces
{
    /// <summary>
    /// The program's own files (workout pictures and the like), addressed by id.
    /// </summary>
    public interface IFileStore
    {
        bool FileExists(IFileId fileId);

        byte[] ReadArray(IFileId fileId);

        void WriteArray(IFileId fileId, byte[] bytes);
    }
}
