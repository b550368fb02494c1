/*
 * Builds the sync screen: a background picture that fills the view while keeping its proportions,
 * a header with the user's avatar, greeting, progress text and Continue button, and a
 * getting-started panel below it. The header and panel are pinned with constraints, while the
 * background image view is framed by hand in Layout on each layout pass. The greeting text changes
 * only through SyncHeaderView's Username setter.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class SyncView : View 
    {
        public SyncHeaderView HeaderView { get; } = new SyncHeaderView
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public SyncGettingStartedView GettingStartedView { get; } = new SyncGettingStartedView
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        /// <summary>
        /// Added first, so it sits behind the header and panel; it keeps autoresizing on and gets
        /// its frame only from Layout.
        /// </summary>
        readonly NSImageView _backgroundView = new NSImageView();
        readonly NSImage _backgroundImage = new NSImage("Images/login-background.jpg");
        readonly nfloat _backgroundImageRatio;

        public SyncView()
        {
            // Width-to-height ratio, computed once from the image's size when it loads.
            _backgroundImageRatio = _backgroundImage.Size.Width / _backgroundImage.Size.Height;

            AddSubview(_backgroundView);
            AddSubview(HeaderView);
            AddSubview(GettingStartedView);

            AddConstraints(
                HeaderView.AtLeftOf(this, 60),
                HeaderView.WithSameTop(this),
                HeaderView.AtRightOf(this, 60),
                HeaderView.Height().EqualTo(120));

            // The panel fills the full width and takes the height left between the 120-point
            // header and a 60-point bottom margin.
            AddConstraints(
                GettingStartedView.WithSameLeft(this),
                GettingStartedView.Below(HeaderView, 0),
                GettingStartedView.WithSameRight(this),
                GettingStartedView.AtBottomOf(this, 60));
        }

        public override void Layout()
        {
            base.Layout();

            var viewRatio = Bounds.Width / Bounds.Height;
            // Aspect fill: when the view is proportionally wider than the image, the width is
            // matched and the extra height is centred off the edges. For example, ratio 1.5 in an
            // 800×400 view (ratio 2) gives height 533.3 and y = (400 − 533.3) / 2 ≈ −66.7.
            if (_backgroundImageRatio < viewRatio)
            {
                _backgroundView.Frame = new CGRect(0, (Bounds.Height - Bounds.Width / _backgroundImageRatio) / 2,
                                                   Bounds.Width, Bounds.Width / _backgroundImageRatio);
            }
            else
            {
                // Otherwise the height is matched and the extra width is split equally off both
                // sides, which gives a negative x.
                _backgroundView.Frame = new CGRect((Bounds.Width - Bounds.Height * _backgroundImageRatio) / 2, 0,
                                                   Bounds.Height * _backgroundImageRatio, Bounds.Height);
            }
            // Resizing the NSImage to the frame makes it draw at that size instead of its own; it
            // is then reassigned to the image view.
            _backgroundImage.Size = _backgroundView.Frame.Size;

            _backgroundView.Image = _backgroundImage;
        }
    }

    public class SyncHeaderView : View
    {
        string _username;

        public NSImageView Avatar { get; } = new NSImageView
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        readonly TextBlock _welcomeLabel = new TextBlock()
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 13,
            TextColor = Colors.GreyLight,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public TextBlock ProgressLabel { get; } = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 13,
            StringValue = "Synchronizing...",
            TextColor = Colors.White,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton ContinueButton { get; } = new DefaultButton
        {
            Title = "Continue",
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public SyncHeaderView()
        {
            AddSubview(Avatar);
            AddSubview(_welcomeLabel);
            AddSubview(ProgressLabel);
            AddSubview(ContinueButton);

            AddConstraints(
                Avatar.WithSameLeft(this),
                Avatar.WithSameCenterY(this),
                Avatar.Width().EqualTo(24),
                Avatar.Height().EqualTo(24));

            AddConstraints(
                _welcomeLabel.ToRightOf(Avatar, 10),
                _welcomeLabel.WithSameCenterY(this));

            AddConstraints(
                ContinueButton.WithSameRight(this),
                ContinueButton.WithSameCenterY(this));

            // Baseline alignment keeps the progress text level with the greeting even if the two
            // labels differ in height; horizontally it sits 20 points left of the button.
            AddConstraints(
                ProgressLabel.ToLeftOf(ContinueButton, 20),
                ProgressLabel.WithSameBaseline(_welcomeLabel));
        }

        public string Username
        {
            get { return _username; }
            // The value is stored inside the format call. A null or empty name gives "Welcome ",
            // and Trim drops the trailing space to leave "Welcome".
            set { _welcomeLabel.StringValue = string.Format("Welcome {0}", _username = value).Trim(); }
        }
    }
}
