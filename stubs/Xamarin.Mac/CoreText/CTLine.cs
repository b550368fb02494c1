// Stand-in for CoreText.CTLine: a run of text with the stand-in's estimated size.
using System;
using AppKit;
using ObjCRuntime;

namespace CoreText
{
	public class CTLine : INativeObject, IDisposable
	{
		readonly nfloat width;

		internal CTLine(string text, double pointSize, double maxWidth)
		{
			Text = text;
			var size = TextMeasure.Measure(text, pointSize, maxWidth);
			width = size.Width;
			// An empty line still takes one line's height.
			Height = text.Length == 0 ? TextMeasure.Measure(" ", pointSize, 0).Height : size.Height;
		}

		public IntPtr Handle => IntPtr.Zero;

		internal string Text { get; }

		internal nfloat Height { get; }

		/// <summary>Returns the width; the whole height counts as ascent.</summary>
		public double GetTypographicBounds(out nfloat ascent, out nfloat descent, out nfloat leading)
		{
			ascent = Height;
			descent = 0;
			leading = 0;
			return width;
		}

		public void Dispose()
		{
		}
	}
}
