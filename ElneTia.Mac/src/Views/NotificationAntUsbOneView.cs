/*
 * Builds a white notice panel saying a USB 2.0 dongle is needed for ANT+ devices. The panel holds
 * a bold title, a wrapped explanation and a row with Ignore and Learn More buttons. All of it sits
 * in one vertical stack kept inside side and top/bottom margins. The title and both buttons are
 * public properties; the description stays local.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
  public class NotificationAntUsbOneView : ElneTia.Mac.Controls.Base.View
  {
    public NSButton IgnoreButton { get; } = new OutlinedButton
    {
      Style = OutlineButtonStyle.Light,
      Title = "Ignore"
    };

    public NSButton LearnMoreButton { get; } = new OutlinedButton
    {
      Style = OutlineButtonStyle.Green,
      Title = "Learn More"
    };

    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 24f,
      StringValue = "USB 1.0 Not Supported",
      TextColor = Colors.Grey
    };

    public NotificationAntUsbOneView()
    {
      BackgroundColor = Colors.White;

      var buttonStackView = new HorizontalStackView(20f, false, default(NSEdgeInsets));
      buttonStackView.AddSubviews(IgnoreButton, LearnMoreButton);

      var description = new TextBlock
      {
        Alignment = NSTextAlignment.Center,
        FontSize = 18f,
        StringValue = "In order to use any ANT+ devices, you need a USB 2.0 dongle.",
        TextColor = Colors.Grey
      };

      // A compression resistance of 50 lets the long description give way horizontally, so it
      // wraps inside the stack's 340-point width cap instead of widening the panel.
      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      if (AppDelegate.IsYosemite)
      {
        description.PreferredMaxLayoutWidth = 340;
      }

      var stackView = new VerticalStackView(10f, true, default(NSEdgeInsets))
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };
      stackView.AddSubviews(Title, description, buttonStackView);

      AddSubview(stackView);

      this.AddConstraints(
        stackView.AtLeftOf(this, 30f),
        stackView.AtTopOf(this, 40f),
        stackView.AtRightOf(this, 30f),
        stackView.AtBottomOf(this, 40f),
        stackView.Width().LessThanOrEqualTo(340f)
      );

      // Fixed heights for the title (34) and description (58) keep the stack's height from
      // depending on how the text wraps.
      this.AddConstraints(
        Title.Height().EqualTo(34f),
        description.Height().EqualTo(58f)
      );
    }
  }
}
