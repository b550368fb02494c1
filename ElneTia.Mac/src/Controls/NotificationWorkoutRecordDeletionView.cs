/*
 * Builds a confirmation asking whether a ride should be deleted. It has a bold title, a grey
 * question, and a Cancel button beside a red Delete button, stacked vertically and capped at 340
 * points wide. The owner wires the public buttons, because the view attaches no actions.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
  /// <summary> Notification that prompts whether or not a ride should be deleted. </summary>
  public class NotificationWorkoutRecordDeletionView : View
  {
    /// <summary> Constructor. </summary>
    public NotificationWorkoutRecordDeletionView()
    {
      BackgroundColor = Colors.White;

      var horizontalStack = new HorizontalStackView(20, false);
      // Cancel comes before Delete because of the order they are added.
      horizontalStack.AddSubviews(CancelButton, DeleteButton);

      var description = new TextBlock
      {
        Alignment = NSTextAlignment.Center,
        StringValue = "Are you sure you want to delete this ride?",
        FontSize = 18,
        TextColor = Colors.Grey,
      };

      // The low horizontal compression resistance lets the question wrap rather than push the
      // stack past its 340-point cap.
      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
      if (AppDelegate.IsYosemite)
      {
        // This gives the label the stack's maximum width as its wrap width, so its height is
        // measured for 340 points.
        description.PreferredMaxLayoutWidth = 340;
      }

      var verticalStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
      verticalStack.AddSubviews(
        Title,
        description,
        horizontalStack);

      AddSubview(verticalStack);

      // With 30 points on each side, the view is at most 400 points wide.
      this.AddConstraints(
        verticalStack.AtLeftOf(this, 30),
        verticalStack.AtTopOf(this, 40),
        verticalStack.AtRightOf(this, 30),
        verticalStack.AtBottomOf(this, 40),
        verticalStack.Width().LessThanOrEqualTo(340));

      // The title is fixed at 34 points and the description at 58 points, whatever the text's
      // wrapped length.
      this.AddConstraints(
        Title.Height().EqualTo(34),
        description.Height().EqualTo(58));
    }

    /// <summary> Title of the notification. </summary>
    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      StringValue = "Delete this Ride?",
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 24,
      TextColor = Colors.Grey
    };

    /// <summary> Cancel button. </summary>
    public NSButton CancelButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light,
      Title = "Cancel"
    };

    /// <summary> Delete button. </summary>
    public NSButton DeleteButton { get; } = new DefaultButton
    {
      Style = DefaultButtonStyle.Red,
      Title = "Delete"
    };
  }
}
