// Stand-in for CoreGraphics.CGColor: an RGBA colour that keeps its components.
using System;
using ObjCRuntime;

namespace CoreGraphics
{
	public class CGColor : INativeObject, IDisposable
	{
		public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
		{
			Components = new[] { red, green, blue, alpha };
		}

		public IntPtr Handle => IntPtr.Zero;

		/// <summary>Red, green, blue and alpha, each from 0 to 1.</summary>
		public nfloat[] Components { get; }

		public nfloat Alpha => Components[3];

		public void Dispose()
		{
		}
	}
}
