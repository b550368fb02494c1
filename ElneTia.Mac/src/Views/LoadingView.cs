/*
 * Shows a 24-point spinner centred at the top with a "Loading" caption 10 points below it, on a
 * dark background. The caption spans the full width and fixes the bottom edge. The spinner is
 * started when the view enters a window, except when AppDelegate.IsYosemite is true.
 */
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class LoadingView : View
    {
        public AppleProgressIndicator Spinner { get; } = new AppleProgressIndicator { TranslatesAutoresizingMaskIntoConstraints = false };
        public TextBlock Text { get; } = new TextBlock { Alignment = NSTextAlignment.Center, FontFamily = "BebasNeueBold", FontSize = 18, StringValue = "Loading", TextColor = Colors.GreyMediumTint, TranslatesAutoresizingMaskIntoConstraints = false };

        public LoadingView()
        {
            BackgroundColor = Colors.Charcoal;

            Spinner.SetColor(Colors.White.CGColor);
            AddSubview(Spinner);
            AddSubview(Text);

            // LAYOUT

            AddConstraints(
                Spinner.WithSameCenterX(this),
                Spinner.WithSameTop(this),
                Spinner.Width().EqualTo(24),
                Spinner.Height().EqualTo(0).WidthOf(Spinner));

            AddConstraints(
                Text.WithSameLeft(this),
                Text.Below(Spinner, 10),
                Text.WithSameRight(this),
                Text.WithSameBottom(this));
        }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();
            // When IsYosemite is true, the spinner is not started here.
            if (AppDelegate.IsYosemite == false) Spinner.StartAnimation(this);
        }
    }
}
