// Stand-in for AppKit.NSScroller: a scroll bar whose value (0 to 1) places its knob along its slot.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSScroller", true)]
	public partial class NSScroller : NSControl
	{
		public NSScroller()
		{
		}

		protected internal NSScroller(IntPtr handle) : base(handle)
		{
		}

		public NSScroller(CGRect frameRect) : base(frameRect)
		{
		}

		/// <summary>The share of the slot the knob takes (the visible share of the document).</summary>
		public virtual nfloat KnobProportion { get; set; } = 1;

		bool IsVertical => Bounds.Height >= Bounds.Width;

		public virtual CGRect RectForPart(NSScrollerPart partCode)
		{
			var slot = Bounds;
			if (partCode != NSScrollerPart.Knob)
				return partCode == NSScrollerPart.KnobSlot ? slot : CGRect.Empty;
			var value = (nfloat)Math.Clamp(DoubleValue, 0, 1);
			var proportion = (nfloat)Math.Clamp((double)KnobProportion, 0, 1);
			if (IsVertical)
			{
				var length = slot.Height * proportion;
				return new CGRect(slot.X, slot.Y + (slot.Height - length) * value, slot.Width, length);
			}
			var width = slot.Width * proportion;
			return new CGRect(slot.X + (slot.Width - width) * value, slot.Y, width, slot.Height);
		}

		public virtual void DrawKnobSlot(CGRect slotRect, bool highlight)
		{
		}

		public virtual void DrawKnob()
		{
		}

		public override void DrawRect(CGRect dirtyRect)
		{
			DrawKnobSlot(RectForPart(NSScrollerPart.KnobSlot), false);
			DrawKnob();
		}
	}
}
