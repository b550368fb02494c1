/*
 * Shows the searching state while a paired speed sensor is looked for: the heading at the left, an
 * italic status line, a Need Help link and a Turn Off button at the right. The heading is tied to
 * both top and bottom with 30-point insets, so it sets the strip's height. The other three items
 * are centred vertically on the view.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerSearchingView : Controls.Base.View
  {
    public NSButton HelpButton { get; } = new LinkButton
    {
      FontSize = 16f,
      Title = "Need Help?",
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public NSButton DisableButton { get; } = new OutlinedButton
    {
      Style = OutlineButtonStyle.Dark,
      Title = "Turn Off",
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public VirtualPowerSearchingView()
    {
      BackgroundColor = Colors.CharcoalDarker;

      var heading = new VirtualPowerHeadingView
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      var searchingStatus = new TextBlock
      {
        FontFamily = "SanFranciscoText-Italic",
        FontSize = 16f,
        StringValue = "Looking for a paired Speed Sensor...",
        TextColor = Colors.White,
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      searchingStatus.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      AddSubview(heading);
      AddSubview(DisableButton);
      AddSubview(searchingStatus);
      AddSubview(HelpButton);

      this.AddConstraints(
        heading.AtLeftOf(this, 34f),
        heading.AtTopOf(this, 30f),
        heading.AtBottomOf(this, 30f)
      );

      // The status line prefers a quarter of the view's width (250 points in a 1000-point view).
      // At priority 490 and compression resistance 50, it shrinks when space runs short.
      this.AddConstraints(
        searchingStatus.ToRightOf(heading, 30f),
        searchingStatus.WithSameCenterY(this),
        searchingStatus.WithRelativeWidth(this, .25f).SetPriority(490)
      );

      this.AddConstraints(
        HelpButton.ToRightOf(searchingStatus, 30),
        HelpButton.WithSameCenterY(this)
      );

      // Turn Off is pinned 62 points from the right and only kept at least 30 points past the help
      // link, so any spare width opens up between them.
      this.AddConstraints(
        DisableButton.Left().GreaterThanOrEqualTo().RightOf(HelpButton).Plus(30),
        DisableButton.WithSameCenterY(this),
        DisableButton.AtRightOf(this, 62f)
      );
    }
  }
}
