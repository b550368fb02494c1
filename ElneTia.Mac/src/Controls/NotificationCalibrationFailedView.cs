/*
 * Builds a white calibration-failure prompt with a bold title, a wrapped grey message and a row of
 * Cancel and Try Again buttons, stacked vertically and capped at 340 points wide. The buttons are
 * public so the owner can attach actions, because the view wires no behavior itself.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
  /// <summary> Notification for when the calibration fails. </summary>
  public class NotificationCalibrationFailedView : View
  {
    /// <summary> Constructor. </summary>
    public NotificationCalibrationFailedView()
    {
      BackgroundColor = Colors.White;

      var horizontalStack = new HorizontalStackView(20, false);
      // Cancel comes before Try Again in the row because that is the order they are added.
      horizontalStack.AddSubviews(CancelButton, TryAgainButton);

      var description = new TextBlock
      {
        Alignment = NSTextAlignment.Center,
        FontSize = 18,
        StringValue = "The calibration failed unexpectedly. Would you like to try again?",
        TextColor = Colors.Grey,
      };
      // The low horizontal compression resistance lets the message narrow and wrap rather than
      // push the stack past its 340-point cap.
      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      if (AppDelegate.IsYosemite)
      {
        // This gives the label the same width the stack can reach at most, so its wrapped height
        // is measured against 340 points.
        description.PreferredMaxLayoutWidth = 340;
      }

      var verticalStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
      verticalStack.AddSubviews(
        Title,
        description,
        horizontalStack);

      AddSubview(verticalStack);

      // With 30 points on each side, the view is at most 400 points wide (30 + 340 + 30).
      this.AddConstraints(
        verticalStack.AtLeftOf(this, 30),
        verticalStack.AtTopOf(this, 40),
        verticalStack.AtRightOf(this, 30),
        verticalStack.AtBottomOf(this, 40),
        verticalStack.Width().LessThanOrEqualTo(340));

      // The description stays 58 points tall however many lines its text wraps to.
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
      StringValue = "Calibration Failed",
      TextColor = Colors.Grey
    };

    /// <summary> Cancel button. </summary>
    public NSButton CancelButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light,
      Title = "Cancel"
    };

    /// <summary> Try again button. </summary>
    public NSButton TryAgainButton { get; } = new DefaultButton
    {
      Title = "Try Again"
    };
  }
}
