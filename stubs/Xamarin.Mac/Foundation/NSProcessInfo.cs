// Stand-in for Foundation.NSProcessInfo: facts about the process and the host. The stand-in plays a fixed
// macOS release (HostVersion); the string names the real system under it.
using System.Runtime.InteropServices;

namespace Foundation
{
	public class NSProcessInfo : NSObject
	{
		static readonly NSOperatingSystemVersion HostVersion = new NSOperatingSystemVersion(10, 15, 7);

		NSProcessInfo()
		{
		}

		public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo();

		public NSOperatingSystemVersion OperatingSystemVersion => HostVersion;

		public string OperatingSystemVersionString => $"Version {HostVersion} (stand-in on {RuntimeInformation.OSDescription})";

		public bool IsOperatingSystemAtLeastVersion(NSOperatingSystemVersion version)
		{
			var have = OperatingSystemVersion;
			if (have.Major != version.Major)
				return have.Major > version.Major;
			if (have.Minor != version.Minor)
				return have.Minor > version.Minor;
			return have.PatchVersion >= version.PatchVersion;
		}
	}
}
