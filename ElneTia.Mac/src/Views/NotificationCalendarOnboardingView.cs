/*
 * Builds a centered onboarding card with a calendar icon, a bold title, an explanatory paragraph
 * and Close and confirm buttons, stacked vertically inside fixed margins. The paragraph text and
 * the confirm button title depend on IsOnPlan. Both the constructor and the IsOnPlan setter go
 * through Refresh, which overwrites the placeholder strings set at construction.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class NotificationCalendarOnboardingView : View
    {
        private readonly TextBlock _introText;
        private bool _isOnPlan;

        public NSButton CloseButton { get; } = new OutlinedButton { Style = OutlineButtonStyle.Light, Title = "Close" };
        /// <summary>
        /// This placeholder title is not shown, because the constructor ends with Refresh, which
        /// sets it to "Try Now" or "Add Plan".
        /// </summary>
        public NSButton ConfirmButton { get; } = new OutlinedButton { Style = OutlineButtonStyle.Blue, Title = "default text" };

        public TextBlock Title { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 24,
            StringValue = "Introducing Calendar!",
            TextColor = Colors.Grey
        };

        public NotificationCalendarOnboardingView()
        {
            WantsLayer = true;
            BackgroundColor = Colors.White;

            var icon = new PaintedView(r => Icons.DrawCalendar(r), new CoreGraphics.CGSize(40, 40)) { TranslatesAutoresizingMaskIntoConstraints = false };

            var buttonsStackView = new HorizontalStackView(20);
            buttonsStackView.AddSubviews(CloseButton, ConfirmButton);

            _introText = new TextBlock
            {
                Alignment = NSTextAlignment.Center,
                FontSize = 18,
                StringValue = "default text",
                TextColor = Colors.Grey
            };
            // A low horizontal compression resistance of 50 lets constraints narrow the paragraph,
            // so it wraps instead of widening the card past its 340-point cap.
            _introText.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
            {
                // Matches the 340-point stack width limit, so the text block has a width for
                // computing its wrapped height.
                _introText.PreferredMaxLayoutWidth = 340;
            }

            var stackView = new VerticalStackView(10) { TranslatesAutoresizingMaskIntoConstraints = false };
            stackView.AddSubviews(icon, Title, _introText, buttonsStackView);

            AddSubview(stackView);

            // Margins are 30 on the left and right and 40 on the top and bottom. With the 340 cap
            // on the stack, the card's width comes to at most 400 points.
            AddConstraints(
                stackView.AtLeftOf(this, 30),
                stackView.AtTopOf(this, 40),
                stackView.AtRightOf(this, 30),
                stackView.AtBottomOf(this, 40),
                stackView.Width().LessThanOrEqualTo(340));
            AddConstraints(
                Title.Height().EqualTo(34));

            Refresh();
        }

        public bool IsOnPlan
        {
            get { return _isOnPlan; }
            set
            {
                // Refresh runs only when the value actually changes. The field starts false, so
                // the card starts with the "Try Now" wording.
                if (_isOnPlan != value)
                {
                    _isOnPlan = value;
                    Refresh();
                }
            }
        }

        private void Refresh()
        {
            _introText.StringValue = IsOnPlan ? "To view your current plan in the app, you must go to your online calendar and add your plan." :
                                                     "To view planned workouts in the app, you must go to your online calendar and add a plan or schedule individual workouts.";
            _introText.NeedsDisplay = true;

            ConfirmButton.Title = IsOnPlan ? "Add Plan" : "Try Now";
            ConfirmButton.NeedsDisplay = true;
        }
    }
}
