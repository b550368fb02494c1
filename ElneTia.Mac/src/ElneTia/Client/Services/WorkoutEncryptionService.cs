/*
 * Encrypts every file under the "Workouts" folder and its subfolders with AES, keyed from the
 * device name, writing each one as a ".enc" file beside the original and then deleting the
 * original. Files that already end in ".enc" are skipped, so running it again only handles new
 * plain files. A count of encrypted files is logged at the end.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Encrypts the workout files unpacked into the "Workouts" folder. An encrypted file gets the
    /// ".enc" extension and replaces the plain one.
    /// </summary>
    public class WorkoutEncryptionService : IWorkoutEncryptionService
    {
        private const string Extension = ".enc";
        private readonly ISystemInfoProvider _systemInfoProvider;
        private readonly FileLogWriter _logWriter;

        public WorkoutEncryptionService(ISystemInfoProvider systemInfoProvider, IFileLogger fileLogger)
        {
            _systemInfoProvider = systemInfoProvider ?? throw new ArgumentNullException(nameof(systemInfoProvider));
            _logWriter = new FileLogWriter(fileLogger, GetType());
        }

        public void EncryptAllFiles()
        {
            // A missing folder is logged and ends the call.
            var folder = "Workouts".ToDirectoryInfo();
            if (!folder.Exists)
            {
                _logWriter.WriteLine("No workout files to encrypt");
                return;
            }

            var count = 0;
            using (var aes = Aes.Create())
            {
                // SHA-256 yields 32 bytes, so the key is AES-256, and the same device name gives
                // the same key on every run.
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(_systemInfoProvider.DeviceName));
                foreach (var file in folder.GetFiles("*", SearchOption.AllDirectories))
                {
                    // Already encrypted files are skipped so they are not encrypted twice.
                    if (file.Extension == Extension)
                    {
                        continue;
                    }

                    // A fresh IV per file, written unencrypted as the output's first 16 bytes so a
                    // reader can recover it.
                    aes.GenerateIV();
                    using (var output = File.Create(file.FullName + Extension))
                    {
                        output.Write(aes.IV, 0, aes.IV.Length);
                        // The inner using ends first, so the CryptoStream writes its final padded
                        // block before the file is closed.
                        using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        using (var input = file.OpenRead())
                        {
                            input.CopyTo(crypto);
                        }
                    }
                    // The plain file is deleted only after its encrypted copy has been fully
                    // written and closed.
                    file.Delete();
                    count++;
                }
            }
            // Zero is logged when the folder holds only ".enc" files or none.
            _logWriter.WriteLine($"Encrypted {count} workout files");
        }
    }
}
