/*
 * Restores bundled data from an embedded zip resource, then starts workout encryption.
 * CheckAndInitialize starts CheckAndExtract without waiting for it and chains EncryptAllFiles onto
 * it. CheckAndExtract looks at the container file and any leftover zip, then copies the resource
 * out to a zip file. It extracts the container entry first when the container is missing, and
 * hands the rest to ExtractData, which unpacks the other entries and deletes the zip. Archive and
 * Entry wrap ZipArchive so that each entry lands at a path built by CreateFileInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Services
{
    public class AppDataInitializationService : IAppDataInitializationService
    {
        private const string ArchiveResourceName = "Data.ElneTiaData.zip";
        private readonly IEmbeddedResourceService _embeddedResourceService;
        private readonly FileLogWriter _logWriter;
        private readonly IWorkoutEncryptionService _workoutEncryptionService;

        public AppDataInitializationService(IEmbeddedResourceService embeddedResourceService, IFileLogger fileLogger, IWorkoutEncryptionService workoutEncryptionService)
        {
            if (embeddedResourceService == null) { throw new ArgumentNullException(nameof(embeddedResourceService)); }
            if (fileLogger == null) { throw new ArgumentNullException(nameof(fileLogger)); }
            if (workoutEncryptionService == null) { throw new ArgumentNullException(nameof(workoutEncryptionService)); }

            _embeddedResourceService = embeddedResourceService;
            _logWriter = new FileLogWriter(fileLogger, GetType());
            _workoutEncryptionService = workoutEncryptionService;
        }

        /// <summary>
        /// Exceptions thrown inside the async CheckAndExtract end up in its task, not in this catch
        /// block, which only sees failures raised while the chain is being set up.
        /// </summary>
        public void CheckAndInitialize(string containerFilePath)
        {
            try
            {
                _logWriter.WriteLine("CheckAndInitialize - Start");
                // ContinueWith is given no options, so the continuation runs whether extraction
                // completed or faulted, and EncryptAllFiles is attempted in both cases.
                CheckAndExtract(containerFilePath).ContinueWith(_ =>
                {
                    return Task.Run(() =>
                    {
                        _workoutEncryptionService.EncryptAllFiles();
                    });
                }).DoNotAwait();
            }
            catch (Exception e)
            {
                _logWriter.WriteLine($"Unforseen exception occurred extracting zip file: {e}");
            }
        }

        private async Task CheckAndExtract(string containerFilePath)
        {
            FileInfo zipFile = CreateFileInfo("ElneTiaData.zip");
            FileInfo containerFile = new FileInfo(containerFilePath);
            // With no container file, extraction always proceeds. With one, it proceeds only if a
            // zip of at least 10 KiB is already present.
            if (!containerFile.Exists)
            {
                _logWriter.WriteLine("Container file does not exist");
            }
            else
            {
                if (!zipFile.Exists)
                {
                    return;
                }
                else if (zipFile.Length < 10 * 1024) // We expect the zip file to be over 10 KiB;
                {
                    // For example, an 8,000-byte zip is below 10 * 1024 = 10,240, so the run stops
                    // here and leaves Workouts and the container untouched.
                    _logWriter.WriteLine("Zip file is less than 10 KB; ignoring, because it's probably bad");
                    return;
                }
                _logWriter.WriteLine("Container file exists, but so does zip file");
            }
            // Workouts and the old zip are removed before the resource is copied, even when the
            // resource then turns out to be missing.
            var workoutsDir = "Workouts".ToDirectoryInfo();
            if (workoutsDir.Exists)
            {
                workoutsDir.Delete(true);
            }
            zipFile.Delete();
            using (var manifestResourceStream = _embeddedResourceService.GetManifestResourceStream(ArchiveResourceName))
            {
                if (manifestResourceStream == null)
                {
                    _logWriter.WriteLine("Did not find ElneTiaData zip file bundle.");
                    return;
                }

                _logWriter.WriteLine($"Found zip file with {manifestResourceStream.Length} bytes");
                using (var fileStream = zipFile.Create())
                {
                    manifestResourceStream.CopyTo(fileStream);
                    _logWriter.WriteLine($"Extracted zip file with {manifestResourceStream.Length} bytes");
                }
            }

            // Entry.Name is the full archive path, so comparing it to the bare file name matches
            // only an entry at the root of the zip.
            var containerFileName = Path.GetFileName(containerFilePath);
            // FileInfo caches its existence state from the earlier check, so this still reflects
            // that check and not any file written since.
            if (!containerFile.Exists)
            {
                using (var archive = new Archive(zipFile))
                {
                    var entry = archive.Entries.FirstOrDefault(x => x.Name == containerFileName);
                    if (entry != null)
                    {
                        entry.Extract();
                        _logWriter.WriteLine("Extracted container successfully");
                    }
                }
            }
            // Awaiting the thread-pool work keeps the encryption continuation from starting until
            // every file is written and the zip is deleted.
            await Task.Run(() =>
            {
                ExtractData(containerFileName, zipFile);
            });
        }

        private void ExtractData(string containerFileName, FileInfo zipFile)
        {
            int extractedCount = 0;
            using (var archive = new Archive(zipFile))
            {
                var entries = archive.Entries.Where(x => x.Name != containerFileName).ToArray();
                _logWriter.WriteLine($"Extracting {entries.Length} files");
                foreach (IArchiveEntry entry in entries)
                {
                    // Extract returns false for directory entries and blank names, so they are
                    // left out of extractedCount; directory entries still get their folders
                    // created.
                    if (entry.Extract())
                    {
                        extractedCount++;
                    }
                }
            }
            _logWriter.WriteLine($"Extracted {extractedCount} files");
            // Once the zip is gone, a later run with the container present returns early at the
            // zip existence check.
            zipFile.Delete();
            _logWriter.WriteLine("Zipfile deleted");
        }


        /// <summary>
        /// Returns null for a blank path or for one ending in a slash or backslash, creating that
        /// directory instead; otherwise it creates the parent directory and returns a FileInfo. For
        /// example, "Workouts/" creates the folder and returns null, while "Workouts/12" returns a
        /// file inside Workouts.
        /// </summary>
        private static FileInfo CreateFileInfo(string path, string specialFolder = "")
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }
            var folder = specialFolder.ToDirectoryInfo();
            path = Path.Combine(folder.FullName, path);

            if (path.EndsWith("/", StringComparison.OrdinalIgnoreCase) ||
                path.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
            {
                var directory = new DirectoryInfo(path);
                if (!directory.Exists)
                {
                    directory.Create();
                }
                return null;
            }

            var fileInfo = new FileInfo(path);
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }
            return fileInfo;
        }

        private interface IArchive : IDisposable
        {
            IArchiveEntry[] Entries { get; }
        }

        private interface IArchiveEntry
        {
            string Name { get; }

            bool Extract();
        }

        private class Archive : IArchive
        {
            private readonly ZipArchive _archive;
            private readonly Stream _stream;

            public Archive(FileInfo fileInfo)
            {
                if (fileInfo == null) { throw new ArgumentNullException(nameof(fileInfo)); }
                // The stream is kept in a field because entry contents are read from it when
                // opened, and entries are snapshotted once below; Dispose closes the archive, then
                // the stream.
                _stream = fileInfo.OpenRead();
                _archive = new ZipArchive(_stream);
                Entries = _archive.Entries.Select(x => new Entry(x)).ToArray();
            }

            public IArchiveEntry[] Entries { get; }

            public void Dispose()
            {
                _archive.Dispose();
                _stream.Dispose();
            }

            private class Entry : IArchiveEntry
            {
                private readonly ZipArchiveEntry _entry;

                public Entry(ZipArchiveEntry entry)
                {
                    if (entry == null) { throw new ArgumentNullException(nameof(entry)); }
                    _entry = entry;
                }

                /// <summary>
                /// In the zip, Workouts are stored as Workouts/{id}, both receiving the name "{id}". This
                /// changes that so that the ID can be extracted from this.
                /// </summary>
                public string Name => _entry.FullName.Replace("\\", "/");

                /// <summary>
                /// Extracts the file to the right global location. In extreme cases,
                /// this method may overwrite files. Be aware.
                /// </summary>
                public bool Extract()
                {
                    // A null result means a directory or blank name, so nothing is written. An
                    // entry named "Workouts\12" becomes Workouts/12 under the resolved folder.
                    FileInfo fileInfo = CreateFileInfo(Name);
                    if (fileInfo == null)
                    {
                        return false;
                    }
                    
                    // FileInfo.Create truncates an existing file, which is how an entry overwrites
                    // data already on disk.
                    using (var stream = fileInfo.Create())
                    {
                        _entry.Open().CopyTo(stream);
                    }
                    return true;
                }
            }
        }
    }
}
