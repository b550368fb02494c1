/*
 * Maps each IFileId to its Container combined with its Name on disk, and tests for, reads or
 * writes that file. Writing creates the container folder first.
 */
using System.IO;
using ElneTia.Interfaces;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.NonPortable
{
    /// <summary>
    /// The program's own files, on disk where their ids point.
    /// </summary>
    public class FileStore : IFileStore
    {
        public bool FileExists(IFileId fileId)
        {
            return File.Exists(fileId.ToFileUrl());
        }

        public byte[] ReadArray(IFileId fileId)
        {
            return File.ReadAllBytes(fileId.ToFileUrl());
        }

        public void WriteArray(IFileId fileId, byte[] bytes)
        {
            Directory.CreateDirectory(fileId.Container);
            // Overwrites any file already at that path.
            File.WriteAllBytes(fileId.ToFileUrl(), bytes);
        }
    }
}
