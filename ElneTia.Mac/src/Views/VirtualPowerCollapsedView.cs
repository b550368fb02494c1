/*
 * Shows a dark strip holding only the Show VirtualPower button across the full width at the top.
 * The button is 28 points tall and has a 4-point bottom inset, so the strip comes to 32 points
 * tall.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerCollapsedView : Controls.Base.View
  {
    public ShowHideVirtualPowerButton ShowButton { get; } = new ShowHideVirtualPowerButton
    {
      Title = "Show VirtualPower",
      TranslatesAutoresizingMaskIntoConstraints = false,
      UseUpArrow = true
    };

    public VirtualPowerCollapsedView()
    {
      BackgroundColor = Colors.CharcoalDarker;

      AddSubview(ShowButton);

      this.AddConstraints(
        ShowButton.WithSameLeft(this),
        ShowButton.WithSameTop(this),
        ShowButton.WithSameRight(this),
        ShowButton.AtBottomOf(this, 4f),
        ShowButton.Height().EqualTo(28f)
      );
    }
  }
}
