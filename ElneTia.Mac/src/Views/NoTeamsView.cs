/*
 * Shows an empty-state panel on a charcoal background. A 110-point team icon, a bold heading and a
 * wrapped message are stacked and centred, with a Join a Team button below them; the button is
 * public so the host can attach its action.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public sealed class NoTeamsView : View
    {
        public NSButton JoinTeamButton { get; } = new OutlinedButton {
            Style = OutlineButtonStyle.Dark,
            Title = "Join a Team",
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        public NoTeamsView()
        {
            BackgroundColor = Colors.Charcoal;

            var noTeamsIcon = new PaintedView(
                r => Icons.DrawTeam(r, null, true),
                new CGSize(110, 110)) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            var noTeamsLabel = new TextBlock {
                Alignment = NSTextAlignment.Center,
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 26,
                StringValue = "No Teams Joined",
                TextColor = Colors.GreyLighter,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var noTeamsMessage = new TextBlock {
                Alignment = NSTextAlignment.Center,
                StringValue = "You're riding solo for now. If you join any teams in the future, this is where you'll find your team's workouts.",
                TextColor = Colors.GreyLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // A horizontal compression resistance of 50 is low, so the fixed 440-point stack width
            // wins over the label's pull to fit its text on one line, and the message wraps
            // instead of widening the stack.
            noTeamsMessage.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

            // On the Yosemite path the wrap width is also set explicitly, matching the 440-point
            // stack width constrained below.
            if (AppDelegate.IsYosemite) {
                noTeamsMessage.PreferredMaxLayoutWidth = 440;
            }

            var noTeamsLayout = new VerticalStackView(10, true) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            noTeamsLayout.AddSubviews(noTeamsIcon, noTeamsLabel, noTeamsMessage);

            AddSubview(noTeamsLayout);
            AddSubview(JoinTeamButton);

            // Only the stack's centre and width are fixed, and its height comes from its three
            // children, so the group stays centred however many lines the message wraps to.
            AddConstraints(
                noTeamsLayout.WithSameCenterX(this),
                noTeamsLayout.WithSameCenterY(this),
                noTeamsLayout.Width().EqualTo(440)
            );

            AddConstraints(
                JoinTeamButton.WithSameCenterX(this),
                JoinTeamButton.Below(noTeamsLayout, 20)
            );
        }
    }
}
