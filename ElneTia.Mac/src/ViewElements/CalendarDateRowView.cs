/*
 * Lays out a horizontal row with a fixed 138-point-wide date column on a black background at the
 * leading edge, followed by optional caller-supplied content. The content matches the row's height
 * and is pinned to its right edge.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewElements
{
	public class CalendarDateRowView : NSStackView
	{
		public CalendarDateView DateView { get; } = new CalendarDateView { TranslatesAutoresizingMaskIntoConstraints = false };

		public CalendarDateRowView()
		{
			Alignment = NSLayoutAttribute.Top;
			Orientation = NSUserInterfaceLayoutOrientation.Horizontal;
			TranslatesAutoresizingMaskIntoConstraints = false;

			var dateBackgroundView = new View { BackgroundColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
			dateBackgroundView.AddSubview(DateView);
			dateBackgroundView.AddConstraints(DateView.SameAs(dateBackgroundView));
			AddView(dateBackgroundView, NSStackViewGravity.Leading);

			this.AddConstraints(DateView.Width().EqualTo(138));
			this.AddConstraints(DateView.WithSameHeight(this));
		}

		NSView _content;
		public NSView Content
		{
			get => _content;
			set
			{
				// The old content is removed first, so only one content view sits beside the date
				// column; assigning null just clears it.
				_content?.RemoveFromSuperview();

				if ((_content = value) == null) return;
				_content.TranslatesAutoresizingMaskIntoConstraints = false;

				AddView(_content, NSStackViewGravity.Leading);
				this.AddConstraints(_content.WithSameHeight(this));
				this.AddConstraints(_content.WithSameRight(this));
			}
		}

		public override void SetNeedsDisplayInRect(CGRect invalidRect)
		{
			base.SetNeedsDisplayInRect(invalidRect);
			// Invalidating any part of the row also marks the content's whole bounds for redraw.
			Content?.SetNeedsDisplayInRect(Content.Bounds);
		}
	}
}
