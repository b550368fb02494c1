// Stand-in for Foundation.NSOperatingSystemVersion: a major.minor.patch version.
namespace Foundation
{
	public struct NSOperatingSystemVersion
	{
		public nint Major;
		public nint Minor;
		public nint PatchVersion;

		public NSOperatingSystemVersion(nint major, nint minor, nint patchVersion)
		{
			Major = major;
			Minor = minor;
			PatchVersion = patchVersion;
		}

		public override string ToString() => $"{Major}.{Minor}.{PatchVersion}";
	}
}
