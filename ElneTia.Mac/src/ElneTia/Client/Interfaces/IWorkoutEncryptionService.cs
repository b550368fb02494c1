/*
 * Declares one call, EncryptAllFiles, taking no arguments and returning nothing.
 */
namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutEncryptionService
    {
        void EncryptAllFiles();
    }
}
