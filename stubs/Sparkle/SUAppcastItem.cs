// Stands in for the Sparkle framework's SUAppcastItem: one release of an appcast feed.
namespace Sparkle
{
	public class SUAppcastItem
	{
		public SUAppcastItem(string title, string versionString, string displayVersionString)
		{
			Title = title;
			VersionString = versionString;
			DisplayVersionString = displayVersionString;
		}

		public string Title { get; }

		/// <summary>The build version compared with the host's CFBundleVersion.</summary>
		public string VersionString { get; }

		public string DisplayVersionString { get; }
	}
}
