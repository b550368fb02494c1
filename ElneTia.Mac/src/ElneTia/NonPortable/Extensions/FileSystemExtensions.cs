using System;
using System.IO;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.NonPortable.Extensions
{
    /// <summary>
    /// Where the program's files are on this computer. The application data container is the
    /// "ElneTia" folder in the user's application data folder.
    /// </summary>
    public static class FileSystemExtensions
    {
        public static string ToContainer(this SpecialFolder folder)
        {
            switch (folder)
            {
                case SpecialFolder.ApplicationData:
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "ElneTia");
                default:
                    throw new ArgumentOutOfRangeException(nameof(folder));
            }
        }

        public static string ToFileUrl(this IFileId fileId)
        {
            return Path.Combine(fileId.Container, fileId.Name);
        }

        /// <summary>
        /// A folder relative to the application data container; "" is the container itself.
        /// </summary>
        public static DirectoryInfo ToDirectoryInfo(this string relativePath)
        {
            return new DirectoryInfo(Path.Combine(SpecialFolder.ApplicationData.ToContainer(), relativePath));
        }
    }
}
