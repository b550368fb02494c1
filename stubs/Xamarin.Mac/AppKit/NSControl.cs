// Stand-in for AppKit.NSControl: a view whose value lives in its cell; acting on it raises Activated
// (the target/action message of AppKit).
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSControl", true)]
	public partial class NSControl : NSView
	{
		NSCell cell;

		public NSControl()
		{
		}

		protected internal NSControl(IntPtr handle) : base(handle)
		{
		}

		public NSControl(CGRect frameRect) : base(frameRect)
		{
		}

		/// <summary>The target/action message: raised when the control is clicked or otherwise acted on.</summary>
		public event EventHandler Activated;

		/// <summary>Sends the control's action, as AppKit's sendAction:to: does.</summary>
		internal void SendAction()
		{
			Activated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The cell, created on first use with the kind of cell this control uses.</summary>
		public virtual NSCell Cell
		{
			get => cell ??= CreateCell();
			set => cell = value;
		}

		internal virtual NSCell CreateCell() => new NSActionCell();

		void Changed()
		{
			InvalidateIntrinsicContentSize();
			NeedsDisplay = true;
		}

		public virtual string StringValue
		{
			get => Cell.StringValue;
			set
			{
				Cell.StringValue = value;
				Changed();
			}
		}

		public virtual NSAttributedString AttributedStringValue
		{
			get => Cell.AttributedStringValue;
			set
			{
				Cell.AttributedStringValue = value;
				Changed();
			}
		}

		public virtual double DoubleValue
		{
			get => Cell.DoubleValue;
			set
			{
				Cell.DoubleValue = value;
				Changed();
			}
		}

		public virtual float FloatValue
		{
			get => Cell.FloatValue;
			set
			{
				Cell.FloatValue = value;
				Changed();
			}
		}

		public virtual NSFont Font
		{
			get => Cell.Font;
			set
			{
				Cell.Font = value;
				Changed();
			}
		}

		public virtual NSTextAlignment Alignment
		{
			get => Cell.Alignment;
			set
			{
				Cell.Alignment = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSLineBreakMode LineBreakMode
		{
			get => Cell.LineBreakMode;
			set
			{
				Cell.LineBreakMode = value;
				Changed();
			}
		}

		public virtual bool Enabled
		{
			get => Cell.Enabled;
			set
			{
				Cell.Enabled = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSFormatter Formatter { get; set; }

		public virtual bool Highlighted
		{
			get => Cell.Highlighted;
			set
			{
				Cell.Highlighted = value;
				NeedsDisplay = true;
			}
		}

		/// <summary>The text's estimated size (see TextMeasure); controls without text have no intrinsic size.</summary>
		public override CGSize IntrinsicContentSize
		{
			get
			{
				var text = StringValue;
				if (string.IsNullOrEmpty(text))
					return base.IntrinsicContentSize;
				return TextMeasure.Measure(text, Font?.PointSize ?? TextMeasure.DefaultPointSize, 0);
			}
		}

		public virtual void SizeToFit()
		{
			var size = FittingSize;
			SetFrameSize(size);
		}
	}
}
