/*
 * Provides the dialog footer's Close and Cancel buttons, with Close flush left and Cancel 20
 * points to its right, both filling the footer's height. No right-edge constraint is set, so the
 * buttons keep their own widths and spare space stays on the right.
 */
using AppKit;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerDeviceViewFooter : ElneTia.Mac.Controls.Base.View
  {
    public NSButton CloseButton { get; } = new OutlinedButton
    {
      Style = OutlineButtonStyle.Green,
      Title = "Close",
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public NSButton CancelButton { get; } = new OutlinedButton
    {
      Style = OutlineButtonStyle.Light,
      Title = "Cancel",
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public VirtualPowerDeviceViewFooter()
    {
      AddSubview(CloseButton);
      AddSubview(CancelButton);

      this.AddConstraints(
        CloseButton.WithSameLeft(this),
        CloseButton.WithSameTop(this),
        CloseButton.WithSameBottom(this)
      );

      this.AddConstraints(
        CancelButton.ToRightOf(CloseButton, 20f),
        CancelButton.WithSameTop(this),
        CancelButton.WithSameBottom(this)
      );
    }
  }
}
