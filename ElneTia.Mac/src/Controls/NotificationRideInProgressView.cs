/*
 * Builds a prompt shown when a second ride is started while one is running. It has a bold title, a
 * message that the previous workout will be saved and closed, and Cancel, Start New and Resume
 * buttons, stacked vertically and capped at 340 points wide. The owner wires the public buttons,
 * because the view attaches no actions.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
  /// <summary> Notification for when the user tries to run a second ride. </summary>
  public class NotificationRideInProgressView : View
  {
    /// <summary> Constructor. </summary>
    public NotificationRideInProgressView()
    {
      // The background uses AppKit's NSColor.White directly instead of the shared Colors palette
      // that the other prompts use.
      BackgroundColor = NSColor.White;

      var horizontalStack = new HorizontalStackView(20, false);
      // The three buttons appear in this order: Cancel, Start New, Resume.
      horizontalStack.AddSubviews(CancelButton, StartNewButton, ResumeButton);

      var description = new TextBlock
      {
        Alignment = NSTextAlignment.Center,
        FontSize = 18,
        StringValue = "Woah there! You can't do two rides at once." +
                      " If you start this workout, your previous workout will be saved and closed.",
        TextColor = Colors.Grey,
      };
      // The low horizontal compression resistance lets the long message wrap rather than widen the
      // stack past 340 points.
      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      if (AppDelegate.IsYosemite)
      {
        // This gives the label the stack's 340-point maximum as its wrap width, so its multi-line
        // height is measured correctly.
        description.PreferredMaxLayoutWidth = 340;
      }

      var verticalStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
      verticalStack.AddSubviews(
        Title,
        description,
        horizontalStack);

      AddSubview(verticalStack);

      this.AddConstraints(
        verticalStack.AtLeftOf(this, 30),
        verticalStack.AtTopOf(this, 40),
        verticalStack.AtRightOf(this, 30),
        verticalStack.AtBottomOf(this, 40),
        verticalStack.Width().LessThanOrEqualTo(340));

      // Only the title gets a fixed height, so the description's height follows its wrapped text.
      this.AddConstraints(
        Title.Height().EqualTo(34));
    }

    /// <summary> Title of the notification. </summary>
    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 24,
      StringValue = "Ride Already in Progress",
      TextColor = Colors.Grey
    };

    /// <summary> Cancel button. </summary>
    public NSButton CancelButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light,
      Title = "Cancel"
    };

    /// <summary> Resume ride button. </summary>
    public NSButton ResumeButton { get; } = new DefaultButton
    {
      Title = "Resume"
    };

    /// <summary> Start new ride button. </summary>
    public NSButton StartNewButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Green,
      Title = "Start New"
    };
  }
}
