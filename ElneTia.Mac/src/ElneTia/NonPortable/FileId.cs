/*
 * An immutable file id that pairs a container folder with a file name; the constructor rejects
 * null for either.
 */
using System;
using ElneTia.Interfaces;

namespace ElneTia.NonPortable
{
    public class FileId : IFileId
    {
        public FileId(string container, string name)
        {
            Container = container ?? throw new ArgumentNullException(nameof(container));
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Container { get; }

        public string Name { get; }
    }
}
