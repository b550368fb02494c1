/*
 * The light scroll bar theme: a transparent background, the lightest grey slot, and a light grey
 * knob that darkens to grey on hover. It uses the same insets as the dark theme.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls
{
    public class ScrollBarLight : ScrollBar
    {
        protected override void InitializeDefaults()
        {
            _backgroundColor = NSColor.Clear.CGColor;
            _slotColor = Colors.GreyLighter.CGColor;
            _knobColorNormal = Colors.GreyLight.CGColor;
            _knobColorActive = Colors.Grey.CGColor;
            _slotInsets = new NSEdgeInsets(1, 3, 1, 3);
            _knobInsets = new NSEdgeInsets(0, 1, 0, 1);
        }
    }
}
