/*
 * Builds a white calibration-complete prompt with a bold title over a row of Re-Calibrate and
 * Accept buttons, capped at 340 points wide. It has no message text, and the public buttons are
 * left for the owner to wire.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
  /// <summary> Notification for when the calibration completes. </summary>
  public class NotificationCalibrationSuccessView : View
  {
    /// <summary> Constructor. </summary>
    public NotificationCalibrationSuccessView()
    {
      BackgroundColor = Colors.White;

      var horizontalStack = new HorizontalStackView(20, false);
      // Re-Calibrate comes before Accept because of the order they are added.
      horizontalStack.AddSubviews(RetryButton, AcceptButton);

      // The wider 34-point spacing separates the title from the buttons, since this view has no
      // description between them.
      var verticalStack = new VerticalStackView(34, true)
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };
      verticalStack.AddSubviews(
        Title,
        horizontalStack);

      AddSubview(verticalStack);

      // With the 30-point margins on each side, the view is at most 400 points wide.
      this.AddConstraints(
        verticalStack.AtLeftOf(this, 30),
        verticalStack.AtTopOf(this, 40),
        verticalStack.AtRightOf(this, 30),
        verticalStack.AtBottomOf(this, 40),
        verticalStack.Width().LessThanOrEqualTo(340));
    }

    /// <summary> Title of the notification. </summary>
    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 24,
      StringValue = "Calibration Complete",
      TextColor = Colors.Grey
    };

    /// <summary> Accept button. </summary>
    public NSButton AcceptButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Green,
      Title = "Accept"
    };

    /// <summary> Re-calibrate button. </summary>
    public NSButton RetryButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light,
      Title = "Re-Calibrate"
    };
  }
}
