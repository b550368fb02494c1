/*
 * A 20-by-20 checkbox that draws a square outline and, when Checked, a check mark. A single Draw
 * is shared by the Normal, Selected, MouseOver and Disabled painters and reads the current flags
 * itself.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using Colors = ElneTia.Mac.Colors;
using Icons = ElneTia.Mac.ViewElements.Icons;

namespace ElneTia.Mac.Controls
{
    public class SettingCheckbox : Button
    {
        public SettingCheckbox() : base(true, true)
        {
            SetPainter(Draw, Common.ControlState.Normal);
            SetPainter(Draw, Common.ControlState.Selected);
            SetPainter(Draw, Common.ControlState.MouseOver);
            SetPainter(Draw, Common.ControlState.Disabled);
        }

        public override CGSize IntrinsicContentSize => new CGSize(20, 20);

        void Draw(CGRect bounds)
        {
            // The outline darkens only while the control is enabled and under the mouse.
            var maskPath = new NSBezierPath { LineWidth = 4 };
            maskPath.AppendPathWithRect(bounds);

            (Enabled && MouseOver ? Colors.Charcoal : Colors.GreyLight).SetStroke();

            maskPath.Stroke();

            if (Checked)
            {
                // A disabled box shows its check in the same grey as the outline.
                var color = Enabled ? Colors.Blue : Colors.GreyLight;

                Icons.DrawCheck(new CGPoint(4, 5), 0.16f, color);
            }
        }
    }
}
