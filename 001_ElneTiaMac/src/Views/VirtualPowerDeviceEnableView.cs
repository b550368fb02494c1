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
    public SettingCheckbox Checkbox { get; }

    /// <summary>
    /// Height is fixed at 85 points; the width is left entirely to constraints.
    /// </summary>
    public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 85);
  }
}
