// Stand-in for AppKit's NSGraphicsContext: the drawing destination views paint into. There is always a
// current context; its CGContext paints nothing.
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSGraphicsContext : NSObject
	{
		static NSGraphicsContext current = new NSGraphicsContext();

		readonly CGContext context = new CGContext();

		public static NSGraphicsContext CurrentContext
		{
			get => current;
			set => current = value;
		}

		public CGContext GraphicsPort => context;

		public CGContext CGContext => context;
	}
}
