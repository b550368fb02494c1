// Stand-in for AppKit.NSScrollView: shows its document view through its clip view (ContentView); the
// scroll wheel moves the clip view's origin within the document, and the scrollers follow.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSScrollView", true)]
	public partial class NSScrollView : NSView
	{
		const int LineScroll = 10;
		NSClipView contentView;
		NSScroller verticalScroller;
		NSScroller horizontalScroller;

		public NSScrollView()
		{
			ContentView = new NSClipView();
		}

		protected internal NSScrollView(IntPtr handle) : base(handle)
		{
			ContentView = new NSClipView();
		}

		public NSScrollView(CGRect frameRect) : base(frameRect)
		{
			ContentView = new NSClipView();
		}

		public virtual NSClipView ContentView
		{
			get => contentView;
			set
			{
				if (contentView == value)
					return;
				var document = contentView?.DocumentView;
				contentView?.RemoveFromSuperview();
				contentView = value;
				if (value == null)
					return;
				AddSubview(value, NSWindowOrderingMode.Below, null);
				value.Frame = new CGRect(CGPoint.Empty, Frame.Size);
				if (document != null && value.DocumentView == null)
					value.DocumentView = document;
			}
		}

		public virtual NSView DocumentView
		{
			get => contentView?.DocumentView;
			set => contentView.DocumentView = value;
		}

		/// <summary>
		/// Setting this creates no scroller in this stub, unlike AppKit, which makes one;
		/// VerticalScroller stays null until assigned.
		/// </summary>
		public virtual bool HasVerticalScroller { get; set; }

		public virtual bool HasHorizontalScroller { get; set; }

		public virtual NSScroller VerticalScroller
		{
			get => verticalScroller;
			set => verticalScroller = value;
		}

		public virtual NSScroller HorizontalScroller
		{
			get => horizontalScroller;
			set => horizontalScroller = value;
		}

		public virtual bool AutohidesScrollers { get; set; }

		public virtual NSScrollElasticity VerticalScrollElasticity { get; set; }

		public virtual bool DrawsBackground { get; set; } = true;

		public virtual NSColor BackgroundColor { get; set; }

		public override void SetFrameSize(CGSize newSize)
		{
			base.SetFrameSize(newSize);
			if (contentView != null)
				contentView.Frame = new CGRect(CGPoint.Empty, newSize);
		}

		/// <summary>Moves the visible part of the document by the wheel's deltas (a line is 10 points), kept inside the document.</summary>
		public override void ScrollWheel(NSEvent theEvent)
		{
			var document = DocumentView;
			if (document == null)
				return;
			var visible = contentView.Bounds;
			var size = document.Frame.Size;
			var dy = theEvent.DeltaY * LineScroll;
			var y = document.IsFlipped ? visible.Y - dy : visible.Y + dy;
			var x = visible.X - theEvent.DeltaX * LineScroll;
			// Clamping to the document gives no elastic overshoot at the edges, unlike AppKit;
			// VerticalScrollElasticity is not consulted here.
			y = NMath.Max(0, NMath.Min(y, size.Height - visible.Height));
			x = NMath.Max(0, NMath.Min(x, size.Width - visible.Width));
			contentView.ScrollToPoint(new CGPoint(x, y));
			ReflectScrolledClipView(contentView);
		}

		/// <summary>Brings the scrollers' values and knob sizes in line with the clip view's position.</summary>
		public virtual void ReflectScrolledClipView(NSClipView cView)
		{
			var document = DocumentView;
			if (document == null)
				return;
			var visible = cView.Bounds;
			var size = document.Frame.Size;
			if (verticalScroller != null && size.Height > 0)
			{
				verticalScroller.KnobProportion = NMath.Min(1, visible.Height / size.Height);
				var range = size.Height - visible.Height;
				var value = range > 0 ? visible.Y / range : 0;
				verticalScroller.DoubleValue = document.IsFlipped ? value : 1 - value;
			}
			if (horizontalScroller != null && size.Width > 0)
			{
				horizontalScroller.KnobProportion = NMath.Min(1, visible.Width / size.Width);
				var range = size.Width - visible.Width;
				horizontalScroller.DoubleValue = range > 0 ? visible.X / range : 0;
			}
		}
	}
}
