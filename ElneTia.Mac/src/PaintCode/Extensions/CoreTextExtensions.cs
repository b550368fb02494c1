using System;
using CoreGraphics;
using CoreText;
using Foundation;

namespace ElneTia.Mac.PaintCode.Extensions
{
	/// <summary>
	/// Extensions to the CoreText class. Equivalent to a category in ObjC
	/// </summary>
	public static class CoreTextExtensions
	{
		/// <summary>
		/// Method used to calculate the frame size of the text
		/// </summary>
		/// <returns>The text size.</returns>
		/// <param name="frameSetter">Frame setter.</param>
		/// <param name="path">Path.</param>
		public static CGSize GetTextSize(this CTFramesetter frameSetter, CGPath path)
		{
			// Builds a throwaway frame and disposes it. Returns Empty when CoreText gives no
			// frame.
			CTFrame frame = frameSetter.GetFrame(new NSRange(0, 0), path, null);
			if (frame != null)
			{
				CGSize ret = frame.GetTextSize();
				frame.Dispose();
				return ret;
			}
			return CGSize.Empty;
		}

		/// <summary>
		/// Method used to get the frame size from an instantiated CTFrame
		/// </summary>
		/// <returns>The text size.</returns>
		/// <param name="frame">Frame.</param>
		public static CGSize GetTextSize(this CTFrame frame)
		{
			// The extreme starting values let the first line set both. With no lines, the size
			// comes out 0 x 0.
			var top = float.MaxValue;
			var bottom = float.MinValue;
			var maxWidth = 0.0f;
			var lines = frame.GetLines();
			var point = new CGPoint[lines.Length];

			frame.GetLineOrigins(new NSRange(0, 0), point);
			for (var i = 0; i < lines.Length; i++)
			{
				nfloat ascent, descent, leading;
				var width = (float)lines[i].GetTypographicBounds(out ascent, out descent, out leading);
				if (width > maxWidth)
				{
					maxWidth = width;
				}
				var linePoint = point[i];
				// Origins are baselines in y-up space. Baselines 40 and 20 with ascent 12 and
				// descent 4 give top 16, bottom 52 and height 36.
				top = (float)Math.Min(top, linePoint.Y - descent);
				bottom = (float)Math.Max(bottom, linePoint.Y + ascent);
				// Each line is disposed here, so the lines array must not be reused.
				lines[i].Dispose();
			}
			return new CGSize(maxWidth, Math.Max(0, bottom - top));
		}
	}
}
