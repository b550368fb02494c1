// Stand-in for CoreText.CTFramesetter: lays an attributed string out into frames.
using System;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace CoreText
{
	public class CTFramesetter : INativeObject, IDisposable
	{
		readonly NSAttributedString text;

		public CTFramesetter(NSAttributedString value)
		{
			text = value;
		}

		public IntPtr Handle => IntPtr.Zero;

		/// <summary>Lays out the range (length 0: the rest of the string) inside the path's bounding box.</summary>
		public CTFrame GetFrame(NSRange stringRange, CGPath path, CTFrameAttributes frameAttributes)
		{
			var start = (int)stringRange.Location;
			var length = stringRange.Length == 0 ? text.Value.Length - start : (int)stringRange.Length;
			return new CTFrame(text, start, length, path.PathBoundingBox);
		}

		public void Dispose()
		{
		}
	}
}
