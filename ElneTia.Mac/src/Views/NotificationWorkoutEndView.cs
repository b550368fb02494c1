/*
 * Builds the end-of-workout prompt that offers Cancel, Discard and Save. The buttons are public so
 * the owner can act on them, while the description is a local label made in the constructor. The
 * layout matches the no-power notice: a vertical stack of title, text and a three-button row,
 * inset in a white view with its width capped at 340.
 */
using AppKit;

using ElneTia.Mac.Controls;

namespace ElneTia.Mac.Views
{
    public class NotificationWorkoutEndView : Controls.Base.View
    {
        public NSButton CancelButton { get; } = new OutlinedButton(false, false)
        {
            Style = OutlineButtonStyle.Light,
            Title = "Cancel"
        };

        public NSButton DiscardButton { get; } = new OutlinedButton(false, false)
        {
            Style = OutlineButtonStyle.Red,
            Title = "Discard"
        };

        public NSButton SaveButton { get; } = new DefaultButton
        {
            Title = "Save"
        };

        public TextBlock Title { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 24f,
            StringValue = "End Workout",
            TextColor = Colors.Grey
        };

        public NotificationWorkoutEndView()
        {
            BackgroundColor = Colors.White;

            var buttonsStackView = new HorizontalStackView(20, false, default(NSEdgeInsets));

            // The row shows the buttons left to right in the order they are added: Cancel,
            // Discard, Save.
            buttonsStackView.AddSubviews(CancelButton, DiscardButton, SaveButton);

            // This label is local rather than a property, so callers cannot reach or change the
            // text after construction.
            var textDescription = new TextBlock
            {
                Alignment = NSTextAlignment.Center,
                FontSize = 18f,
                StringValue = "Save, or discard, your ride progress or cancel to return to your workout.",
                TextColor = Colors.Grey
            };

            // Low horizontal compression resistance lets this long sentence yield to the 340-point
            // width cap rather than stretch the stack.
            textDescription.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

            // When AppDelegate.IsYosemite is true, the wrap width is set explicitly to the same
            // 340 points.
            if (AppDelegate.IsYosemite)
            {
                textDescription.PreferredMaxLayoutWidth = 340;
            }

            var viewStack = new VerticalStackView(10, true, default(NSEdgeInsets))
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            viewStack.AddSubviews(Title, textDescription, buttonsStackView);

            AddSubview(viewStack);

            this.AddConstraints(
                viewStack.AtLeftOf(this, 30f),
                viewStack.AtTopOf(this, 40f),
                viewStack.AtRightOf(this, 30f),
                viewStack.AtBottomOf(this, 40f),
                viewStack.Width().LessThanOrEqualTo(340));

            // Both heights are fixed, so longer wrapped text is not given more room.
            this.AddConstraints(
                Title.Height().EqualTo(34),
                textDescription.Height().EqualTo(58));
        }
    }
}
