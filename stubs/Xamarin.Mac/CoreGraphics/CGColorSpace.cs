// Stand-in for CoreGraphics.CGColorSpace: only the device RGB space exists.
using System;
using ObjCRuntime;

namespace CoreGraphics
{
	public class CGColorSpace : INativeObject, IDisposable
	{
		CGColorSpace()
		{
		}

		public IntPtr Handle => IntPtr.Zero;

		public static CGColorSpace CreateDeviceRGB() => new CGColorSpace();

		public void Dispose()
		{
		}
	}
}
