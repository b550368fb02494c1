/*
 * Two painted views that each add a thin light grey separator over PaintedView's own drawing.
 * BluetoothHelpView also builds a help section with a title and three troubleshooting tips.
 */
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class DeviceHelpViewHeader : PaintedView
    {
        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            // The line sits one point inside the height, for example at y = 39 for a 40-point
            // rect.
            Shapes.DrawHorizontalLine(new CoreGraphics.CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width);
        }
    }

    public class BluetoothHelpView : PaintedView
    {
        public BluetoothHelpView()
        {
            HelpSection.Build(this, "Bluetooth",
                "Make sure Bluetooth is turned on in System Preferences and that the device is awake: pedal or put on the strap.",
                "Disconnect the device from any other app or phone; a Bluetooth device pairs with one app at a time.",
                "Move the device closer to the computer, within 3 meters, with nothing in between.");
        }

        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            Shapes.DrawHorizontalLine(new CoreGraphics.CGPoint(r.Left, r.Top), Colors.GreyLighter, r.Width);
        }
    }
}
