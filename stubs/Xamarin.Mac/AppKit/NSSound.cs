// Stand-in for AppKit.NSSound: a sound file that can be played at a volume; the stand-in host has no
// audio output, so playing only checks that the file is there.
using System;
using System.IO;
using Foundation;

namespace AppKit
{
	[Register("NSSound", true)]
	public partial class NSSound : NSObject
	{
		readonly NSUrl url;

		public NSSound(NSUrl url, bool byRef)
		{
			this.url = url;
		}

		public virtual float Volume { get; set; } = 1;

		public virtual bool Play() => url != null && File.Exists(url.Path);
	}
}
