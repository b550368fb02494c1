/*
 * Shows the expanded VirtualPower promotion: a full-width Hide button across the top, a painted
 * 65-point icon, a bold title, a description, and a Turn on VirtualPower button at the right. The
 * description takes whatever width is left between the title column and the button. Its constraint
 * priorities therefore decide where the text wraps.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerExpandedView : Controls.Base.View
  {
    public NSButton EnableButton { get; } = new DefaultButton
    {
      Title = "Turn on VirtualPower",
      TranslatesAutoresizingMaskIntoConstraints = false,
    };

    public NSButton HideButton { get; } = new ShowHideVirtualPowerButton
    {
      Title = "Hide VirtualPower",
      TranslatesAutoresizingMaskIntoConstraints = false,
    };

    public VirtualPowerExpandedView()
    {
      BackgroundColor = Colors.CharcoalDarker;

      var icon = new PaintedView(_ => Icons.DrawVirtualPowerIcon(1f, Colors.GreyMedium), new CGSize(65, 65))
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      var header = new TextBlock
      {
        FontFamily = "SFUIDisplay-Bold",
        FontSize = 24f,
        StringValue = "VirtualPower®",
        TextColor = Colors.GreyLighter,
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      var description = new TextBlock
      {
        FontSize = 16f,
        StringValue = "No power meter? No problem! Train with power using just a speed sensor and indoor trainer to calculate power in real time.",
        TextColor = Colors.GreyMedium,
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      // When AppDelegate.IsYosemite is true, the description also gets an explicit 550-point wrap
      // width.
      if (AppDelegate.IsYosemite)
      {
        description.PreferredMaxLayoutWidth = 550;
      }

      AddSubview(HideButton);
      AddSubview(icon);
      AddSubview(header);
      AddSubview(description);
      AddSubview(EnableButton);

      this.AddConstraints(
        HideButton.WithSameLeft(this),
        HideButton.WithSameTop(this),
        HideButton.WithSameRight(this),
        HideButton.Height().EqualTo(28)
      );

      // The icon sits 34 points from the left and is offset 24 points from the view's vertical
      // centre.
      this.AddConstraints(
        icon.AtLeftOf(this, 34f),
        icon.WithSameCenterY(this).Plus(24)
      );

      this.AddConstraints(
        header.ToRightOf(icon, 10),
        header.Below(HideButton, 4)
      );

      // Matching the view's width at priority 490 is only a preference. The left, bottom and
      // button constraints outrank it, and with compression resistance 50 the description narrows
      // and wraps instead.
      this.AddConstraints(
        description.WithSameLeft(header),
        description.Below(header),
        description.AtBottomOf(this, 14f),
        description.WithSameWidth(this).SetPriority(490)
      );

      this.AddConstraints(
        EnableButton.ToRightOf(description, 10f),
        EnableButton.AtRightOf(this, 30f),
        EnableButton.Below(HideButton, 14f)
      );
    }
  }
}
