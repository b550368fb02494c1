/*
 * Shows a 24-point grey spinner centered at the top, with a centered caption 20 points below it.
 * The caption's edges define the view's width and bottom.
 */
using AppKit;
using CoreAnimation;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class SubscriptionLoadingView : View
    {
        public AppleProgressIndicator Spinner { get; } = new AppleProgressIndicator { TranslatesAutoresizingMaskIntoConstraints = false };
        public TextBlock Text { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontSize = 18,
            TextColor = Colors.GreyMediumTint,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public SubscriptionLoadingView()
        {
            Spinner.SetColor(Colors.Grey.CGColor);

            AddSubview(Spinner);
            AddSubview(Text);

            // The spinner's height is tied to its own width, which keeps it square.
            this.AddConstraints(
                Spinner.WithSameCenterX(this),
                Spinner.WithSameTop(this),
                Spinner.Width().EqualTo(24),
                Spinner.Height().EqualTo(0).WidthOf(Spinner));

            this.AddConstraints(
                Text.WithSameLeft(this),
                Text.Below(Spinner, 20),
                Text.WithSameRight(this),
                Text.WithSameBottom(this));
        }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();

            // Animation starts only when the view enters a window; on Yosemite this call is
            // skipped.
            if (!AppDelegate.IsYosemite)
            {
                Spinner.StartAnimation(this);
            }
        }
    }
}
