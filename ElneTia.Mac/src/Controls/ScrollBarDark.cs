/*
 * The dark scroll bar theme: a charcoal background, a dark grey slot, and a mid-grey knob that
 * turns white on hover. The slot is inset 3 points at the sides and 1 at the ends.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls
{
    public class ScrollBarDark : ScrollBar
    {
        protected override void InitializeDefaults()
        {
            _backgroundColor = Colors.Charcoal.CGColor;
            _slotColor = new CGColor(0.3f, 0.3f, 0.3f, 1);
            _knobColorNormal = new CGColor(0.5f, 0.5f, 0.5f, 1);
            _knobColorActive = new CGColor(1, 1, 1, 1);
            _slotInsets = new NSEdgeInsets(1, 3, 1, 3);
            _knobInsets = new NSEdgeInsets(0, 1, 0, 1);
        }
    }
}
