using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Foundation;
using ElneTia.Interfaces;

namespace ElneTia.Mac.Services
{
    [ElneTia.Interfaces.Attributes.Preserve(AllMembers = true)]
    public class SystemInfoProvider : ISystemInfoProvider
    {
        public SystemInfoProvider()
        {
            // Version is already set because property initializers run before the constructor
            // body. For "1.2.3.4567", Build is 4567. A version with no dot, or a non-numeric last
            // part, throws.
            var parts = Version.Split('.');
            if (parts.Length == 1 || !int.TryParse(parts.Last(), out int build))
                throw new Exception($@"Unable to determine Build, ""{Version}"".");

            Build = build;
        }

        /// <summary>
        /// The raw value is lowercased, e.g. "Beta" becomes "beta".
        /// </summary>
        public string Channel { get; } = ((NSString)NSBundle.MainBundle.ObjectForInfoDictionary("TRChannel")).ToString().ToLowerInvariant();

        /// <summary>
        /// Gets the build.
        /// </summary>
        public int Build { get; }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string DeviceName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>
        /// Gets the display density.
        /// Mac desktops are all 1
        /// </summary>
        public double DisplayDensity
        {
            get { return 1.0; }
        }

        /// <summary>
        /// The culture the device has installed
        /// </summary>
        public CultureInfo InstalledCulture
        {
            get { return CultureInfo.InstalledUICulture; }
        }

        /// <summary>
        /// Platform is unique and tightly coupled to Authentication of the member attached to TR API
        /// Therefore, if the culture isn't supported in all apps, please use the default.
        /// </summary>
        public string PlatformAlias
        {
            get { return "MAC"; }
        }

        /// <summary>
        /// Version string formatted for display, omitting build and revision
        /// </summary>
        public string DisplayableVersion
        {
            get
            {
                // Compared without regard to case, so only the production channel shows the bare
                // version. Other channels get a suffix, e.g. "1.2.3.4567-beta".
                if (!Channel.ToLowerInvariant().Equals("Production", StringComparison.OrdinalIgnoreCase))
                {
                    return $"{Version}-{Channel}";
                }
                return Version;
            }
        }

        public string Idiom
        {
            get { return "Desktop"; }
        }

        public string Os { get; } = $"macOS {NSProcessInfo.ProcessInfo.OperatingSystemVersionString}";

        public string Platform { get; } = $"Mono {Environment.Version}; Xamarin.Mac";
        public string Version { get; } = $"{NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleVersion")}";

        public IDictionary<string, string> GetLogAttributes()
        {
            // The dictionary is built inside a profiler scope so building it is timed.
            using (Profiler.Watch(null))
            {
                return new Dictionary<string, string>
                {
                    {"channel", Channel},
                    {"commit", BuildtimeConstants.CurrentGitCommit},
                    {"culture", $"{CultureInfo.CurrentCulture.Name};{CultureInfo.CurrentUICulture.Name};{InstalledCulture.Name}"},
                    {"device", DeviceName + "; " + Idiom},
                    {"os", Os},
                    {"platform", Platform},
                    {"version", Version}
                };
            }
        }

        public bool IsiPhoneX()
        {
            return false;
        }
        }
}
