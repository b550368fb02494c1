// Stand-in for AppKit.NSButton: keeps its title, image and state; a click (PerformClick, or mouse down
// then up inside an enabled button) moves the state on and raises Activated.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSButton", true)]
	public partial class NSButton : NSControl
	{
		public NSButton()
		{
		}

		protected internal NSButton(IntPtr handle) : base(handle)
		{
		}

		public NSButton(CGRect frameRect) : base(frameRect)
		{
		}

		internal override NSCell CreateCell() => new NSButtonCell();

		public new virtual NSButtonCell Cell
		{
			get => (NSButtonCell)base.Cell;
			set => base.Cell = value;
		}

		public virtual string Title
		{
			get => Cell.Title;
			set
			{
				Cell.Title = value;
				InvalidateIntrinsicContentSize();
				NeedsDisplay = true;
			}
		}

		public virtual NSAttributedString AttributedTitle
		{
			get => Cell.AttributedTitle;
			set
			{
				Cell.AttributedTitle = value;
				InvalidateIntrinsicContentSize();
				NeedsDisplay = true;
			}
		}

		/// <summary>The title shown while the button is on (kept; the stand-in shows Title).</summary>
		public virtual NSAttributedString AttributedAlternateTitle
		{
			get => Cell.AttributedAlternateTitle;
			set
			{
				Cell.AttributedAlternateTitle = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSCellStateValue State
		{
			get => Cell.State;
			set
			{
				Cell.State = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSImage Image
		{
			get => Cell.Image;
			set
			{
				Cell.Image = value;
				InvalidateIntrinsicContentSize();
				NeedsDisplay = true;
			}
		}

		public virtual bool Bordered
		{
			get => Cell.Bordered;
			set
			{
				Cell.Bordered = value;
				NeedsDisplay = true;
			}
		}

		public override CGSize IntrinsicContentSize
		{
			get
			{
				var text = Title;
				if (string.IsNullOrEmpty(text))
					return Image?.Size ?? base.IntrinsicContentSize;
				return TextMeasure.Measure(text, Font != null ? (double)Font.PointSize : TextMeasure.DefaultPointSize, 0);
			}
		}

		/// <summary>
		/// Clicks the button: nothing when disabled, otherwise the cell moves to its next state (off to on,
		/// on or mixed to off, as setNextState: does without mixed state allowed) and the action is sent (Activated).
		/// </summary>
		public virtual void PerformClick(NSObject sender)
		{
			if (!Enabled)
				return;
			Cell.State = Cell.State == NSCellStateValue.Off ? NSCellStateValue.On : NSCellStateValue.Off;
			SendAction();
		}

		public override void MouseDown(NSEvent theEvent)
		{
			if (Enabled)
				Highlighted = true;
		}

		/// <summary>AppKit tracks the mouse inside mouseDown:; here the release ends that tracking and clicks.</summary>
		public override void MouseUp(NSEvent theEvent)
		{
			if (!Highlighted)
				return;
			Highlighted = false;
			PerformClick(this);
		}
	}
}
