// Stand-in for AppKit.NSOpenPanel: the file chooser. RunModal takes the chosen path from the next line
// of standard input; an empty line (or the end of input) cancels.
using System;
using System.IO;
using Foundation;

namespace AppKit
{
	[Register("NSOpenPanel", true)]
	public partial class NSOpenPanel : NSPanel
	{
		/// <summary>Where RunModal reads its line; the host's loop may hand it its own input.</summary>
		internal static Func<string> ReadLine = () => Console.In.ReadLine();

		NSUrl[] urls = new NSUrl[0];

		NSOpenPanel()
		{
		}

		public static NSOpenPanel OpenPanel => new NSOpenPanel();

		public virtual bool CanChooseFiles { get; set; } = true;

		public virtual bool CanChooseDirectories { get; set; }

		public virtual string[] AllowedFileTypes { get; set; }

		public virtual NSUrl[] Urls => urls;

		/// <summary>1 (OK) with the path read as the chosen URL, or 0 (Cancel).</summary>
		public virtual nint RunModal()
		{
			var path = ReadLine()?.Trim();
			if (string.IsNullOrEmpty(path))
			{
				urls = new NSUrl[0];
				return 0;
			}
			urls = new[] { NSUrl.FromFilename(path) };
			return 1;
		}
	}
}
