// Stand-in machinery (no AppKit counterpart): the estimate every text measurement in the stand-in
// uses -- each character 0.6 of the point size wide, each line 1.2 of it high, wrapping by characters.
using System;
using CoreGraphics;

namespace AppKit
{
	static class TextMeasure
	{
		public const double DefaultPointSize = 12;

		/// <summary>The size <paramref name="text"/> takes when its lines may be at most <paramref name="maxWidth"/> wide
		/// (zero, negative or huge: no wrapping).</summary>
		public static CGSize Measure(string text, double pointSize, double maxWidth)
		{
			if (string.IsNullOrEmpty(text))
				return CGSize.Empty;
			if (pointSize <= 0)
				pointSize = DefaultPointSize;
			double charWidth = 0.6 * pointSize;
			int perLine = maxWidth > 0 && maxWidth < 1e7 ? Math.Max(1, (int)(maxWidth / charWidth)) : int.MaxValue;
			int lines = 0;
			int widest = 0;
			foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n', '\r', '\u2028', '\u2029'))
			{
				int length = paragraph.Length;
				lines += length == 0 ? 1 : (int)((length + (long)perLine - 1) / perLine);
				widest = Math.Max(widest, Math.Min(length, perLine));
			}
			return new CGSize(widest * charWidth, lines * 1.2 * pointSize);
		}
	}
}
