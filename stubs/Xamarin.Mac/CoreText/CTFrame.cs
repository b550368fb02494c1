// Stand-in for CoreText.CTFrame: text laid out in a rectangle. Each paragraph becomes one line object
// whose size is the stand-in's text estimate (wrapped to the rectangle's width); drawing records the text.
using System;
using System.Collections.Generic;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace CoreText
{
	public class CTFrame : INativeObject, IDisposable
	{
		readonly List<CTLine> lines = new List<CTLine>();
		readonly List<CGPoint> origins = new List<CGPoint>();

		internal CTFrame(NSAttributedString text, int start, int length, CGRect bounds)
		{
			nfloat used = 0;
			var end = start + length;
			while (start < end && used < bounds.Height)
			{
				var newline = text.Value.IndexOfAny(new[] { '\n', '\r', '\u2028', '\u2029' }, start, end - start);
				var stop = newline < 0 ? end : newline;
				var line = new CTLine(text.Value.Substring(start, stop - start), PointSize(text, start), bounds.Width);
				used += line.Height;
				lines.Add(line);
				// Origins are baselines in CoreText's bottom-up space; the line object stands on its baseline.
				origins.Add(new CGPoint(bounds.X, bounds.Y + bounds.Height - used));
				start = stop + 1;
			}
		}

		public IntPtr Handle => IntPtr.Zero;

		static double PointSize(NSAttributedString text, int index)
		{
			if (index >= text.Value.Length)
				return TextMeasure.DefaultPointSize;
			return text.GetAttributes(index, out _).ObjectForKey(CTStringAttributeKey.Font) is NSFont font
				? (double)font.PointSize
				: TextMeasure.DefaultPointSize;
		}

		public CTLine[] GetLines() => lines.ToArray();

		/// <summary>Fills origins with the baselines of the lines from range.Location on (range length 0: to the last).</summary>
		public void GetLineOrigins(NSRange range, CGPoint[] origins)
		{
			var count = range.Length == 0 ? this.origins.Count - (int)range.Location : (int)range.Length;
			this.origins.CopyTo((int)range.Location, origins, 0, Math.Min(count, origins.Length));
		}

		public void Draw(CGContext ctx)
		{
			foreach (var line in lines)
				DrawingRecorder.Record(line.Text);
		}

		public void Dispose()
		{
		}
	}
}
