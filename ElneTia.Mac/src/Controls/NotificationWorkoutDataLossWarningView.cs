/*
 * Builds a warning shown before rewinding a workout overwrites recorded data. It has a bold title,
 * a grey message, and Cancel and Continue buttons stacked vertically and capped at 340 points
 * wide. The owner wires the public buttons, because the view attaches no actions.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
  /// <summary> Warns the user they may lose data in a workout. </summary>
  public class NotificationWorkoutDataLossWarningView : View
  {
    /// <summary> Constructor. </summary>
    public NotificationWorkoutDataLossWarningView()
    {
      BackgroundColor = Colors.White;

      var horizontalStack = new HorizontalStackView(20, false);
      // Cancel comes before Continue because of the order they are added.
      horizontalStack.AddSubviews(CancelButton, ContinueButton);

      var description = new TextBlock
      {
        Alignment = NSTextAlignment.Center,
        FontSize = 18,
        StringValue = "Rewinding your workout will overwrite this section with new ride data.",
        TextColor = Colors.Grey,
      };
      // The low horizontal compression resistance lets the message wrap instead of forcing the
      // stack wider than 340 points.
      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      if (AppDelegate.IsYosemite)
      {
        // This matches the label's wrap width to the stack's 340-point cap so its wrapped height
        // is measured against that width.
        description.PreferredMaxLayoutWidth = 340;
      }

      var verticalStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
      verticalStack.AddSubviews(
        Title,
        description,
        horizontalStack);

      AddSubview(verticalStack);

      // With the 30-point side margins, the view is at most 400 points wide.
      this.AddConstraints(
        verticalStack.AtLeftOf(this, 30),
        verticalStack.AtTopOf(this, 40),
        verticalStack.AtRightOf(this, 30),
        verticalStack.AtBottomOf(this, 40),
        verticalStack.Width().LessThanOrEqualTo(340));

      // The description stays 58 points tall regardless of how many lines the message wraps to.
      this.AddConstraints(
        Title.Height().EqualTo(34),
        description.Height().EqualTo(58));
    }

    /// <summary> Title of the notification. </summary>
    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 24,
      StringValue = "Are You Sure?",
      TextColor = Colors.Grey
    };

    /// <summary> Cancel button. </summary>
    public NSButton CancelButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light,
      Title = "Cancel"
    };

    /// <summary> Continue/accept button. </summary>
    public NSButton ContinueButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Green,
      Title = "Continue"
    };
  }
}
