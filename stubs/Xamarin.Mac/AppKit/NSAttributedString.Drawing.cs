// Stand-in for AppKit's additions to NSAttributedString: construction from NSStringAttributes, size
// estimates, and drawing, which paints nothing but records the string (see DrawingRecorder).
using System;
using AppKit;
using CoreGraphics;

namespace Foundation
{
	public partial class NSAttributedString
	{
		public NSAttributedString(string str, NSStringAttributes attributes) : this(str, attributes?.Dictionary)
		{
		}

		/// <summary>Attributes given one by one; the outline width only affects painting, so it is not kept.</summary>
		public NSAttributedString(string str, NSFont font = null, NSColor foregroundColor = null, NSColor backgroundColor = null,
			NSColor strokeColor = null, NSParagraphStyle paragraphStyle = null, float strokeWidth = 0)
			: this(str, new NSStringAttributes
			{
				Font = font,
				ForegroundColor = foregroundColor,
				BackgroundColor = backgroundColor,
				StrokeColor = strokeColor,
				ParagraphStyle = paragraphStyle,
			})
		{
		}

		/// <summary>The size of the text on one line per paragraph.</summary>
		public CGSize Size => TextMeasure.Measure(text, LargestPointSize(), 0);

		public CGRect BoundingRectWithSize(CGSize size, NSStringDrawingOptions options)
		{
			// Only line-fragment layout wraps to the width; otherwise the text is one line per paragraph.
			var wrapWidth = (options & NSStringDrawingOptions.UsesLineFragmentOrigin) != 0 ? (double)size.Width : 0;
			return new CGRect(CGPoint.Empty, TextMeasure.Measure(text, LargestPointSize(), wrapWidth));
		}

		public void DrawString(CGPoint point) => DrawingRecorder.Record(text);

		public void DrawString(CGRect rect) => DrawingRecorder.Record(text);

		public void DrawAtPoint(CGPoint point) => DrawingRecorder.Record(text);

		public void DrawInRect(CGRect rect) => DrawingRecorder.Record(text);

		/// <summary>The biggest font any character uses, the stand-in's default if none sets one.</summary>
		internal double LargestPointSize()
		{
			double size = 0;
			foreach (var run in attrs)
				if (run.TryGetValue(NSStringAttributeKey.Font, out var value) && value is NSFont font)
					size = Math.Max(size, font.PointSize);
			return size > 0 ? size : TextMeasure.DefaultPointSize;
		}
	}
}
