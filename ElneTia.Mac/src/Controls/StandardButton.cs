using AppKit;
using Foundation;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    /// <summary>
    /// Borderless button that shows its attributed alternate title while the mouse is over it and
    /// its attributed title otherwise.
    /// </summary>
    public class StandardButton : NSButton
    {
        NSAttributedString _title;

        public StandardButton()
        {
            Bordered = false;
        }

        public override void UpdateTrackingAreas()
        {
            this.CreateTrackingAreas(Bounds);
            base.UpdateTrackingAreas();
        }

        public override void MouseEntered(NSEvent theEvent)
        {
            if (_title != null || AttributedAlternateTitle == null)
                return;
            _title = AttributedTitle;
            AttributedTitle = AttributedAlternateTitle;
        }

        public override void MouseExited(NSEvent theEvent)
        {
            if (_title == null)
                return;
            AttributedTitle = _title;
            _title = null;
        }
    }
}
