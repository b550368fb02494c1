// Stand-in for AppKit's NSLayoutManager: places its text storage's characters in a text container with
// the stand-in's text estimate (fixed-width characters, wrapping by character).
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSLayoutManager : NSObject
	{
		readonly List<NSTextContainer> containers = new List<NSTextContainer>();

		public NSTypesetterBehavior TypesetterBehavior { get; set; }

		public NSTextStorage TextStorage { get; set; }

		public void AddTextContainer(NSTextContainer container) => containers.Add(container);

		/// <summary>The rectangle, in the container's coordinates, covering the glyphs of the range.</summary>
		public CGRect BoundingRectForGlyphRange(NSRange glyphRange, NSTextContainer container)
		{
			var text = TextStorage?.Value ?? string.Empty;
			var start = (int)glyphRange.Location;
			var end = Math.Min(text.Length, start + (int)glyphRange.Length);
			if (start >= end)
				return CGRect.Empty;

			double pointSize = TextStorage.LargestPointSize();
			double charWidth = 0.6 * pointSize, lineHeight = 1.2 * pointSize;
			double padding = container.LineFragmentPadding;
			double usable = container.ContainerSize.Width - 2 * padding;
			int perLine = usable > 0 ? Math.Max(1, (int)(usable / charWidth)) : int.MaxValue;

			int line = 0, column = 0;
			int firstLine = -1, lastLine = 0, minColumn = int.MaxValue, maxColumn = 0;
			for (int i = 0; i < end; i++)
			{
				if (text[i] == '\n')
				{
					line++;
					column = 0;
					continue;
				}
				if (column == perLine)
				{
					line++;
					column = 0;
				}
				if (i >= start)
				{
					if (firstLine < 0)
						firstLine = line;
					lastLine = line;
					minColumn = Math.Min(minColumn, column);
					maxColumn = Math.Max(maxColumn, column + 1);
				}
				column++;
			}
			if (firstLine < 0)
				return CGRect.Empty;
			// A range over several lines covers them from the left edge.
			if (lastLine > firstLine)
				minColumn = 0;
			return new CGRect(padding + minColumn * charWidth, firstLine * lineHeight,
				(maxColumn - minColumn) * charWidth, (lastLine - firstLine + 1) * lineHeight);
		}
	}
}
