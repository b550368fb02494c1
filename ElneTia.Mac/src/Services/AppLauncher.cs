/*
 * Checks whether the application bundle named by AppName can be found by NSWorkspace in the
 * standard application locations, and launches it when it is found. Every failure is written to a
 * FileLogWriter and never reaches the caller.
 */
using System;

using AppKit;

using ElneTia.Interfaces;

namespace ElneTia.Mac.Services
{
    public class AppLauncher : IAppLauncher
    {
        #region Fields
        /// <summary>
        /// Created once in the constructor with this type, so each log line names its source.
        /// </summary>
        private readonly FileLogWriter _logWriter;
        #endregion

        public AppLauncher(IFileLogger logger) 
        {
            if(logger == null) throw new ArgumentNullException(nameof(logger));

            _logWriter = new FileLogWriter(logger, GetType());
        }

        #region IAppLauncher Members

        private const string AppName = "WorkoutCreator.app";

        /// <summary>
        /// Each call asks NSWorkspace again and caches nothing, so the answer follows the current
        /// install state.
        /// </summary>
        public bool IsWorkoutCreatorInstalled(bool forceCheck = false)
        {
            try
            {
                // Simplest and fastest way to check if App is present in standard app locations (/Applications, /Users/$USER/Applications, etc.)
                // https://developer.apple.com/documentation/appkit/nsworkspace/1528607-fullpathforapplication
                return NSWorkspace.SharedWorkspace.FullPathForApplication(AppName) != null;
            }
            catch (Exception e)
            {
                _logWriter.WriteLine($"Unforeseen exception in {nameof(IsWorkoutCreatorInstalled)}. {e}");
            }
            // Reached only when the lookup threw, so an error is reported as "not installed".
            return false;
        }

        /// <summary>
        /// Launches only after the install check passes. When the app is absent nothing happens,
        /// and any exception is logged instead of thrown.
        /// </summary>
        public void LaunchWorkoutCreator()
        {
            try
            {
                // https://developer.apple.com/documentation/appkit/nsworkspace/1534350-launchapplication
                if(IsWorkoutCreatorInstalled())
                    NSWorkspace.SharedWorkspace.LaunchApplication(AppName);
            }
            catch (Exception e)
            {
                _logWriter.WriteLine($"Unforeseen exception in {nameof(LaunchWorkoutCreator)}. {e}");
            }
        }

        #endregion
    }
}
