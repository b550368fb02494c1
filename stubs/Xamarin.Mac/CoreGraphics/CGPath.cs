// Stand-in for CoreGraphics.CGPath: keeps only the bounding box of what was added.
using System;
using ObjCRuntime;

namespace CoreGraphics
{
	public class CGPath : INativeObject, IDisposable
	{
		bool empty = true;

		public IntPtr Handle => IntPtr.Zero;

		/// <summary>The smallest rectangle holding every rectangle added (Null-like empty rect when none).</summary>
		public CGRect PathBoundingBox { get; private set; }

		public void AddRect(CGRect rect)
		{
			PathBoundingBox = empty ? rect : CGRect.Union(PathBoundingBox, rect);
			empty = false;
		}

		public void Dispose()
		{
		}
	}
}
