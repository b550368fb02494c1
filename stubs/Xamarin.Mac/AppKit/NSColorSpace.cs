// Stand-in for AppKit's NSColorSpace: only the device RGB space that colours are converted to.
using Foundation;

namespace AppKit
{
	public class NSColorSpace : NSObject
	{
		public static NSColorSpace DeviceRGBColorSpace { get; } = new NSColorSpace();
	}
}
