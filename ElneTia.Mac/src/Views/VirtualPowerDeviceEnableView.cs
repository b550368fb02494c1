/*
 * Shows one labelled checkbox setting, stretched across the view's full width and centred
 * vertically, and exposes that checkbox so callers can read or change it.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerDeviceEnableView : PaintedView
  {
    /// <summary>
    /// Created with the view and handed to the group in the constructor, so this getter returns the
    /// checkbox shown on screen.
    /// </summary>
    public SettingCheckbox Checkbox { get; } = new SettingCheckbox();

    public VirtualPowerDeviceEnableView()
    {
      // Autoresizing translation is turned off so the constraints added below alone position the
      // group.
      var group = new SettingsGroup(Checkbox, false) { Label = { StringValue = "Enable VirtualPower" }, TranslatesAutoresizingMaskIntoConstraints = false };
      AddSubview(group);
      this.AddConstraints(
        group.AtLeftOf(this),
        group.AtRightOf(this),
        group.WithSameCenterY(this));
    }

    /// <summary>
    /// Height is fixed at 85 points; the width is left entirely to constraints.
    /// </summary>
    public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 85);
  }
}
