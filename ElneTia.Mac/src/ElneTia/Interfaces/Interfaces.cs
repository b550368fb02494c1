/*
 * Declares three marker interfaces with no members, plus IAppLauncher for checking for and
 * launching the workout creator.
 */
namespace ElneTia.Interfaces
{
    public interface ICommitEventHandler { }
    public interface IJsonConvert { }
    public interface IAppLauncher
    {
        bool IsWorkoutCreatorInstalled(bool forceCheck = false);

        void LaunchWorkoutCreator();
    }
    public interface IFilePathProvider { }
}
