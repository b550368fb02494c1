/*
 * Assembles the VirtualPower device dialog from a header, a body and a footer with the dialog
 * buttons. The body stacks the enable section above the input form. All three parts share the
 * header's 60- and 30-point side insets. As an IModalView it reports a fixed 537-point width.
 * Shown is an Rx Subject, so it both accepts values through OnNext and delivers them to its
 * subscribers.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerDeviceView : ElneTia.Mac.Controls.Base.View, IModalView
  {
    public VirtualPowerDeviceEnableView EnableView { get; } = new VirtualPowerDeviceEnableView
    {
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public VirtualPowerDeviceInputView InputView { get; } = new VirtualPowerDeviceInputView
    {
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public VirtualPowerDeviceViewFooter Footer { get; } = new VirtualPowerDeviceViewFooter
    {
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public Subject<bool> Shown { get; } = new Subject<bool>();

    public VirtualPowerDeviceView()
    {
      var header = new VirtualPowerDeviceViewHeader
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      var bodyElement = new VerticalStackView(0f, false, default(NSEdgeInsets))
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };
      bodyElement.AddSubviews(EnableView, InputView);

      AddSubview(header);
      AddSubview(bodyElement);
      AddSubview(Footer);

      this.AddConstraints(
        header.AtLeftOf(this, 60f),
        header.AtTopOf(this, 30f),
        header.AtRightOf(this, 30f),
        header.Height().EqualTo(80f)
      );

      this.AddConstraints(
        bodyElement.WithSameLeft(header),
        bodyElement.Below(header),
        bodyElement.WithSameRight(header)
      );

      // The footer's top only has to be at or below the body's bottom, so extra height becomes a
      // gap above the 40-point footer rather than stretching the body.
      this.AddConstraints(
        Footer.WithSameLeft(header),
        Footer.Top().GreaterThanOrEqualTo().BottomOf(bodyElement),
        Footer.WithSameRight(header),
        Footer.AtBottomOf(this, 30f),
        Footer.Height().EqualTo(40f)
      );
    }

    public nfloat ModalWidth => 537;
  }
}
