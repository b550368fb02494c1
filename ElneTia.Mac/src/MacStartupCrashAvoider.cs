/*
 * Detects a launch that did not finish by leaving a marker file in the app's Saved Application
 * State folder. CleanupPreviousStartup runs first: if a marker from an earlier launch is still
 * there, it deletes the whole saved-state folder, and it then creates a new marker.
 * IndicateStartupSucceeded later deletes that marker, using the path stored in a field by the
 * first call. Every exception in both methods is logged through TrackingLastFileLogger and not
 * rethrown.
 */
using System;
using System.IO;
using Foundation;

namespace ElneTia.Mac
{
    public class MacStartupCrashAvoider
    {
        string _savedApplicationStatePath;
        const string markerFileName = "did-not-finish-launching.txt";

        public void CleanupPreviousStartup()
        {
            try
            {
                var bundleId = NSBundle.MainBundle.BundleIdentifier;
                // Only bundle ids containing that text, in any letter case, go on to the marker
                // check; a null bundle id throws and is logged by the catch below.
                if (bundleId.ToLower().Contains("elnetia"))
                {
                    _savedApplicationStatePath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                        "Library/Saved Application State", bundleId + ".savedState");

                    // The marker is only managed when the saved-state folder already exists.
                    if (Directory.Exists(_savedApplicationStatePath))
                    {
                        TrackingLastFileLogger.Log($"Startup marker file directory is \"${_savedApplicationStatePath}\".", GetType().Name);
                        var markerFilePath = Path.Combine(_savedApplicationStatePath, markerFileName);

                        // A marker still present means the previous launch never reached
                        // IndicateStartupSucceeded.
                        if (File.Exists(markerFilePath))
                        {
                            TrackingLastFileLogger.Log("Marker file exists. Deleting Saved Application State.", GetType().Name);
                            Directory.Delete(_savedApplicationStatePath, true);
                        }

                        TrackingLastFileLogger.Log("Creating startup marker file.", GetType().Name);
                        File.Create(markerFilePath);
                    }
                    else
                    {
                        TrackingLastFileLogger.Log("Startup marker file directory does not exist.", GetType().Name);
                    }
                }
                else
                {
                    TrackingLastFileLogger.Log($"BundleId \"{bundleId}\" appears invalid. Skipping check for marker file.", GetType().Name);
                }
            }
            catch (Exception ex)
            {
                TrackingLastFileLogger.Log(ex.ToString(), GetType().Name);
            }
        }

        public void IndicateStartupSucceeded()
        {
            try
            {
                // Null when CleanupPreviousStartup was not called, or when it rejected the bundle
                // id, in which case there is nothing to remove.
                if (_savedApplicationStatePath != null)
                {
                    var markerFilePath = Path.Combine(_savedApplicationStatePath, markerFileName);
                    if (File.Exists(markerFilePath))
                    {
                        TrackingLastFileLogger.Log("Deleting startup marker file.", GetType().Name);
                        File.Delete(markerFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                TrackingLastFileLogger.Log(ex.ToString(), GetType().Name);
            }
        }
    }
}
