/*
 * Builds the screen shown before a video workout, where the rider opens a video file or goes on
 * without one. A 44-point title bar spans the top. Below it sit a fixed 400-point left column with
 * an icon heading, the explanatory text, the open and continue buttons and a help link, and a
 * right column filling the remaining width with a logo, the same text right-aligned and a purchase
 * link. The buttons are public properties so outside code can respond to them. The only handler
 * wired here is the help link's, which swaps the link for a panel holding the help-centre button.
 */
using AppKit;
using ReactiveUI;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class RideVideoSelectionView : View
    {
        #region Properties

        /// <summary>
        /// Shared by both columns, so the two always show the same wording; the right column only
        /// changes its colour and alignment.
        /// </summary>
        const string BlurbText = "This workout supports video from a third party. If you have the video, open it from your library or continue without video.";

        #region LeftView

        /// <summary>
        /// Created at field initialisation with autoresizing translation off, so only the outer
        /// constructor's constraints place it.
        /// </summary>
        public RideVideoSelectionView.LeftView LeftContent { get; } = new LeftView { TranslatesAutoresizingMaskIntoConstraints = false };

        public class LeftView : View
        {
            #region Properties

            /// <summary>
            /// Its row is set only by sitting 10 below the text, like OpenButton; horizontally it
            /// follows OpenButton by 20 and is pinned to the column's right edge.
            /// </summary>
            public NSButton ContinueButton { get; } = new OutlinedButton
            {
                Style = OutlineButtonStyle.Dark,
                Title = "Continue without Video",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            /// <summary>
            /// Has no initialiser; the constructor takes it from a help panel that is built but not
            /// yet shown, so outside code can subscribe to it before it is visible.
            /// </summary>
            public NSButton HelpCenterButton { get; }

            public NSButton OpenButton { get; } = new DefaultButton
            {
                Title = "Open Video",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            #endregion

            #region Constructors

            public LeftView()
            {
                #region Icon/Label

                var iconLabel = new TextBlock
                {
                    FontSize = 22,
                    StringValue = "Video Workout",
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                // Paints from the drawing rect's origin at 0.6 scale; the constraints below fix
                // this view at 30 by 26 points.
                var iconView = new PaintedView(r => Icons.DrawVideoIcon(Colors.White, r.Location, 0.6f))
                {
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                #endregion

                #region Blurb

                var blurbLabel = new TextBlock
                {
                    TextColor = Colors.GreyLight,
                    StringValue = BlurbText,
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                // ~600px max for yosemite only
                if (AppDelegate.IsYosemite)
                    blurbLabel.PreferredMaxLayoutWidth = 600f;

                // A horizontal compression resistance of 50 lets the constraints that pin the
                // label to both column edges squeeze it below its one-line width, so the text
                // wraps inside the 400-point column instead of resisting it.
                blurbLabel.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

                #endregion

                #region Help

                var helpButton = new LinkButton
                {
                    Title = "Need help with video?",
                    FontFamily = "SFUIDisplay-Regular",
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                // Built now but left out of the view tree until the help link is clicked.
                var helpView = new HelpView { TranslatesAutoresizingMaskIntoConstraints = false };
                HelpCenterButton = helpView.HelpCenterButton;

                #endregion

                // Subviews are added before the constraints below, because a constraint must be
                // installed on a common ancestor of every view it names.
                AddSubview(iconView);
                AddSubview(iconLabel);

                AddSubview(blurbLabel);

                AddSubview(OpenButton);
                AddSubview(ContinueButton);
                AddSubview(helpButton);

                // The vertical chain runs heading, text 10 below, buttons 10 below that, and help
                // link 20 below the open button and 20 above the bottom. Because the outer view
                // pins only this column's bottom and lets its top float, the column's height comes
                // from this chain and its content sits against the bottom edge.
                this.AddConstraints(

                    // Controls
                    iconView.WithSameLeft(this),
                    iconView.WithSameTop(this),
                    iconView.Width().EqualTo(30f),
                    iconView.Height().EqualTo(26f),

                    iconLabel.ToRightOf(iconView, 10f),
                    iconLabel.WithSameTop(this),
                    iconLabel.Right().LessThanOrEqualTo(0f).RightOf(this),

                    blurbLabel.WithSameLeft(this),
                    blurbLabel.Below(iconLabel, 10f),
                    blurbLabel.WithSameRight(this),

                    OpenButton.WithSameLeft(this),
                    OpenButton.Below(blurbLabel, 10f),

                    ContinueButton.ToRightOf(OpenButton, 20f),
                    ContinueButton.Below(blurbLabel, 10f),
                    ContinueButton.WithSameRight(this),

                    helpButton.WithSameLeft(this),
                    helpButton.Below(OpenButton, 20f),
                    helpButton.AtBottomOf(this, 20f),
                    helpButton.Height().EqualTo(20f)
                );

                #region Animation

                // Removing the link also removes every constraint that names it, so the panel's
                // constraints take over its place: 26 below the open button and 20 above the
                // bottom. Once the link is gone it can no longer be clicked, so the swap happens
                // once.
                helpButton.Activated += (s, e) =>
                {
                    helpButton.RemoveFromSuperview();
                    AddSubview(helpView);

                    this.AddConstraints(

                        helpView.WithSameLeft(this),
                        helpView.Below(OpenButton, 26f),
                        helpView.WithSameRight(this),
                        helpView.AtBottomOf(this, 20f)
                    );
                };

                
                #endregion
            }

            #endregion

            /// <summary>
            /// Stacks one line of text over the help-centre link. Nothing fixes its height, so that
            /// height is the text's height plus 6 plus the link's 20, and the column grows to fit
            /// it.
            /// </summary>
            private class HelpView : PaintedView
            {
                public NSButton HelpCenterButton;

                /// <summary>
                /// A line of text over the help-centre link.
                /// </summary>
                public HelpView()
                {
                    var text = new TextBlock
                    {
                        TextColor = Colors.GreyLight,
                        StringValue = "Answers about video files and formats are in the help centre.",
                        TranslatesAutoresizingMaskIntoConstraints = false
                    };
                    // Same low compression resistance as the main text, so this line wraps to the
                    // panel's width.
                    text.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
                    HelpCenterButton = new LinkButton
                    {
                        Title = "Visit the Help Center",
                        FontFamily = "SFUIDisplay-Regular",
                        TranslatesAutoresizingMaskIntoConstraints = false
                    };

                    AddSubview(text);
                    AddSubview(HelpCenterButton);

                    this.AddConstraints(
                        text.WithSameLeft(this),
                        text.WithSameTop(this),
                        text.WithSameRight(this),
                        HelpCenterButton.WithSameLeft(this),
                        HelpCenterButton.Below(text, 6f),
                        HelpCenterButton.WithSameBottom(this),
                        HelpCenterButton.Height().EqualTo(20f));
                }
            }
        }

        #endregion

        #region RightView

        public RideVideoSelectionView.RightView RightContent { get; } = new RightView { TranslatesAutoresizingMaskIntoConstraints = false };

        public class RightView : View
        {
            #region Properties

            /// <summary>
            /// Constrained to 90 by 60 points and inset 20 from the right edge, so its right edge
            /// does not line up with the text's.
            /// </summary>
            public NSImageView Logo { get; } = new NSImageView { TranslatesAutoresizingMaskIntoConstraints = false };

            public NSButton PurchaseButton { get; } = new LinkButton
            {
                Title = "Purchase Video",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            #endregion

            public RightView()
            {
                var blurbLabel = new TextBlock
                {
                    TextColor = Colors.Grey,
                    Alignment = NSTextAlignment.Right,
                    StringValue = BlurbText,
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                // ~600px max for yosemite only
                if (AppDelegate.IsYosemite)
                    blurbLabel.PreferredMaxLayoutWidth = 600f;

                blurbLabel.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

                AddSubview(Logo);
                AddSubview(blurbLabel);
                AddSubview(PurchaseButton);

                // The purchase link ends 100 above this column's bottom. Both columns share the
                // outer view's bottom, so this link sits higher than the left column's last
                // element, which is 20 above it.
                this.AddConstraints(
                    Logo.WithSameTop(this),
                    Logo.AtRightOf(this, 20f),
                    Logo.Width().EqualTo(90f),
                    Logo.Height().EqualTo(60f),

                    blurbLabel.WithSameLeft(this),
                    blurbLabel.Below(Logo, 10f),
                    blurbLabel.WithSameRight(this),

                    PurchaseButton.WithSameRight(this),
                    PurchaseButton.Below(blurbLabel, 10f),
                    PurchaseButton.AtBottomOf(this, 100f)
                );
            }
        }

        #endregion

        #region RideTitleView

        public RideTitleView RideTitleView { get; } = new RideTitleView { TranslatesAutoresizingMaskIntoConstraints = false };

        #endregion

        #endregion

        #region Constructors

        public RideVideoSelectionView()
        {
            BackgroundColor = Colors.Black;

            AddSubview(RideTitleView);
            AddSubview(LeftContent);
            AddSubview(RightContent);

            this.AddConstraints(
                RideTitleView.WithSameLeft(this),
                RideTitleView.WithSameTop(this),
                RideTitleView.WithSameRight(this),
                RideTitleView.Height().EqualTo(44f)
            );

            // The left column is 40 in from the left and 400 wide. Its top only has to clear the
            // title bar, so it can float down.
            this.AddConstraints(
                LeftContent.AtLeftOf(this, 40f),
                LeftContent.Top().GreaterThanOrEqualTo(0).BottomOf(RideTitleView),
                LeftContent.WithSameBottom(this),
                LeftContent.Width().EqualTo(400f)
            );

            // The right column takes what is left. For example, in a 1000-point-wide view it is
            // 1000 − 40 − 400 − 50 − 40 = 470 points wide.
            this.AddConstraints(
                RightContent.ToRightOf(LeftContent, 50f),
                RightContent.Top().GreaterThanOrEqualTo(0).BottomOf(RideTitleView),
                RightContent.AtRightOf(this, 40f),
                RightContent.WithSameBottom(this)
            );
        }

        #endregion
    }
}
