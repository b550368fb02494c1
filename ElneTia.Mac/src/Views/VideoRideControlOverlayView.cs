/*
 * Centres one 130 by 40 "Change Video" button in the overlay and exposes it so outside code can
 * respond to clicks.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class VideoRideControlOverlayView : View
    {
        #region Fields

        public NSButton ChangeVideoButton { get; } = new OverlayButton
        {
            Title = "Change Video",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        #endregion

        public VideoRideControlOverlayView()
        {
            AddSubview(ChangeVideoButton);

            this.AddConstraints(
                ChangeVideoButton.WithSameCenterX(this),
                ChangeVideoButton.WithSameCenterY(this),
                ChangeVideoButton.Width().EqualTo(130f),
                ChangeVideoButton.Height().EqualTo(40f)
            );
        } 
    }
}
