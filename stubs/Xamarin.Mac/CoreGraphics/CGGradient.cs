// Stand-in for CoreGraphics.CGGradient: a colour gradient; it keeps its colours.
using System;
using ObjCRuntime;

namespace CoreGraphics
{
	public class CGGradient : INativeObject, IDisposable
	{
		public CGGradient(CGColorSpace colorspace, CGColor[] colors)
		{
			Colors = colors;
		}

		public IntPtr Handle => IntPtr.Zero;

		internal CGColor[] Colors { get; }

		public void Dispose()
		{
		}
	}
}
