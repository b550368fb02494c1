/*
 * Builds a modal settings panel for one device as four bands stacked top to bottom: a header with
 * the device's kind, network, id and low-battery warning, a row of live sensor values with signal
 * bars, a scrolling column of name, mode and calibration panels, and a footer. DeviceViewContent
 * reports through ShowDropShadow whether its scroll view is scrolled, and DeviceView turns that
 * flag into a gradient strip over the top of the content. Each band that collapses children
 * exposes XHidden properties that set the child's Hidden flag and then call Refresh on the stack
 * holding it, so visibility should be changed through those properties rather than on the child
 * directly.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Core;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
  public class DeviceView : View, IModalView
  {
    public Subject<bool> Shown { get; } = new Subject<bool>();
    public DeviceViewHeader Header { get; } = new DeviceViewHeader { TranslatesAutoresizingMaskIntoConstraints = false };
    public DeviceViewSubHeader SubHeader { get; } = new DeviceViewSubHeader { TranslatesAutoresizingMaskIntoConstraints = false };
    public DeviceViewContent Content { get; } = new DeviceViewContent { TranslatesAutoresizingMaskIntoConstraints = false };
    public DeviceViewFooter Footer { get; } = new DeviceViewFooter { TranslatesAutoresizingMaskIntoConstraints = false };

    public DeviceView()
    {
      // Gradient strip that starts hidden and is made visible only while the content reports that
      // it is scrolled; it is added as the last subview so it draws above the content it overlaps.
      var dropShadow = new PaintedView(r =>
      {
        Shapes.DrawVerticalGradient(r, Colors.GreyLighter, null);
      }) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false};
      
      // Each value from the content sets the strip's visibility directly: true shows it and false
      // hides it.
      Content.ShowDropShadow
             .Subscribe(isScrolled =>
                        {
                          dropShadow.Hidden = !isScrolled;
                        })
             .RegisterWith(this);
      
      AddSubview(Header);
      AddSubview(SubHeader);
      AddSubview(Content);
      AddSubview(Footer);
      AddSubview(dropShadow);

      // Vertical chain: 30 top, Header 80, gap 10, SubHeader 80, gap 20, Content, gap 20, Footer
      // 40, 30 bottom. Only Content has no height, so it takes whatever is left, which is the
      // view's height minus 280 points.
      AddConstraints(
        Header.AtLeftOf(this, 60),
        Header.AtTopOf(this, 30),
        Header.AtRightOf(this, 30),
        Header.Height().EqualTo(80));
      
      AddConstraints(
        SubHeader.WithSameLeft(Header),
        SubHeader.Below(Header, 10),
        SubHeader.WithSameRight(Header),
        SubHeader.Height().EqualTo(80));
      
      // Content, SubHeader and Footer copy Header's left and right edges, so every band shares the
      // 60-point left and 30-point right insets.
      AddConstraints(
        Content.WithSameLeft(Header),
        Content.Below(SubHeader, 20),
        Content.WithSameRight(Header));
      
      AddConstraints(
        Footer.WithSameLeft(Header),
        Footer.Below(Content, 20),
        Footer.WithSameRight(Header),
        Footer.AtBottomOf(this, 30),
        Footer.Height().EqualTo(40));

      // The strip spans the full width of this view, not just Content's inset width, and is 10
      // points high from Content's top edge.
      AddConstraints(dropShadow.WithSameLeft(this),
                     dropShadow.WithSameTop(Content),
                     dropShadow.WithSameRight(this),
                     dropShadow.Height().EqualTo(10));
    }

    /// <summary>
    /// With the 60 and 30 point side insets, a view 635 points wide leaves 545 points for every
    /// band.
    /// </summary>
    public nfloat ModalWidth => 635;
  }

  public class DeviceViewHeader : PaintedView
  {
    public TextBlock DeviceType { get; }
    public TextBlock NetworkType { get; }
    public TextBlock FriendlyId { get; }
    public TextBlock LowBatteryWarning { get; }

    /// <summary>
    /// The device's kind large on the top line; its network, id and the battery warning in one row
    /// below, over a 1-point rule on the last row.
    /// </summary>
    public DeviceViewHeader() : base(r =>
    {
      Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1);
    })
    {
      DeviceType = new TextBlock
                   {
                     FontFamily = "BebasNeueBold",
                     FontSize = 48,
                     TextColor = Colors.Charcoal,
                     TranslatesAutoresizingMaskIntoConstraints = false
                   };
      NetworkType = new TextBlock { FontSize = 14, TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
      FriendlyId = new TextBlock { FontSize = 14, TextColor = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false };
      LowBatteryWarning = new TextBlock
                          {
                            FontFamily = "SFUIDisplay-Bold",
                            FontSize = 14,
                            StringValue = "Low Battery",
                            TextColor = Colors.Red,
                            TranslatesAutoresizingMaskIntoConstraints = false
                          };

      AddSubview(DeviceType);
      AddSubview(NetworkType);
      AddSubview(FriendlyId);
      AddSubview(LowBatteryWarning);

      // FriendlyId sits 15 points after NetworkType, and the warning is pinned to the right edge
      // while its left edge only has to be at least 15 points past FriendlyId, so the gap between
      // them stretches. All three share NetworkType's baseline, so the bold warning lines up with
      // the regular text.
      AddConstraints(
        DeviceType.WithSameLeft(this),
        DeviceType.WithSameTop(this),
        NetworkType.WithSameLeft(this),
        NetworkType.Below(DeviceType),
        FriendlyId.ToRightOf(NetworkType, 15),
        FriendlyId.WithSameBaseline(NetworkType),
        LowBatteryWarning.Left().GreaterThanOrEqualTo().RightOf(FriendlyId).Plus(15),
        LowBatteryWarning.WithSameRight(this),
        LowBatteryWarning.WithSameBaseline(NetworkType));
    }
  }

  public class DeviceViewSubHeader : PaintedView
  {
    /// <summary>
    /// Kept as a field so that each Hidden setter below can refresh the row after changing a child.
    /// </summary>
    private readonly HorizontalStackView _layout;

    public DeviceSettingsStat Speed { get; }
    public DeviceSettingsStat Power { get; }
    public DeviceSettingsStat HeartRate { get; }
    public DeviceSettingsStat Cadence { get; }
    public SignalStrengthIndicator SignalStrengthImage { get; }

    /// <summary>
    /// The live values, each with its sensor's icon and unit, then the signal bars, left to right in
    /// one row centred on the view; hidden ones give up their place.
    /// </summary>
    public DeviceViewSubHeader()
    {
      // Each stat's icon is drawn at 0.7 scale inside a 36 by 36 view, and the unit text is set
      // through a nested initializer on the stat's existing Label.
      Speed = new DeviceSettingsStat(new PaintedView(_ => Icons.DrawSpeedSensorIcon(0.7f, Colors.Grey), new CGSize(36, 36))) { Label = { StringValue = "KPH" } };
      Power = new DeviceSettingsStat(new PaintedView(_ => Icons.DrawPowerMeterIcon(0.7f, Colors.Grey), new CGSize(36, 36))) { Label = { StringValue = "WATTS" } };
      HeartRate = new DeviceSettingsStat(new PaintedView(_ => Icons.DrawHeartRateMonitorIcon(0.7f, Colors.Grey), new CGSize(36, 36))) { Label = { StringValue = "BPM" } };
      Cadence = new DeviceSettingsStat(new PaintedView(_ => Icons.DrawCadenceSensorIcon(0.7f, Colors.Grey), new CGSize(36, 36))) { Label = { StringValue = "RPM" } };
      SignalStrengthImage = new SignalStrengthIndicator();

      // Spacing between items is 40 points, and hidden items are collapsed.
      _layout = new HorizontalStackView(40, true) { CollapseHiddens = true, TranslatesAutoresizingMaskIntoConstraints = false };
      _layout.AddSubviews(Speed, Power, HeartRate, Cadence, SignalStrengthImage);
      AddSubview(_layout);

      // The right edge may fall short of this view's right edge but may not pass it, so the row
      // keeps its own width instead of being stretched across the header.
      AddConstraints(
        _layout.WithSameLeft(this),
        _layout.WithSameCenterY(this),
        _layout.Right().LessThanOrEqualTo().RightOf(this));
    }

    /// <summary>
    /// Each of these setters pairs the visibility change with Refresh. Setting Cadence.Hidden
    /// directly would skip the refresh.
    /// </summary>
    public bool CadenceHidden
    {
      get { return Cadence.Hidden; }
      set
      {
        Cadence.Hidden = value;
        _layout.Refresh();
      }
    }

    public bool HeartRateHidden
    {
      get { return HeartRate.Hidden; }
      set
      {
        HeartRate.Hidden = value;
        _layout.Refresh();
      }
    }

    public bool PowerHidden
    {
      get { return Power.Hidden; }
      set
      {
        Power.Hidden = value;
        _layout.Refresh();
      }
    }

    public bool SignalStrengthImageHidden
    {
      get { return SignalStrengthImage.Hidden; }
      set
      {
        SignalStrengthImage.Hidden = value;
        _layout.Refresh();
      }
    }

    public bool SpeedHidden
    {
      get { return Speed.Hidden; }
      set
      {
        Speed.Hidden = value;
        _layout.Refresh();
      }
    }
  }




  public class DeviceViewContent : DropShadowView
  {
    /// <summary>
    /// Scroll view that fills the content area and holds the settings stack as its document.
    /// </summary>
    private readonly ScrollView _scrollView =
      new ScrollView(false) { VerticalScroller = new ScrollBarLight(), TranslatesAutoresizingMaskIntoConstraints = false };

    /// <summary>
    /// 40 points between panels, hidden panels collapsed, and an edge inset of 30 points on the
    /// right side of the stack.
    /// </summary>
    private readonly VerticalStackView _stack =
      new VerticalStackView(40, false, new NSEdgeInsets(0, 0, 0, 30)) { CollapseHiddens = true, TranslatesAutoresizingMaskIntoConstraints = false };

    public InputGroup<TextInput> Name { get; } = new InputGroup<TextInput>("DEVICE NAME");
    public TrainerModeView TrainerModeView { get; } = new TrainerModeView();
    public DeviceSpindownView SpindownView { get; } = new DeviceSpindownView();
    public DeviceManualZeroView ManualZeroView { get; } = new DeviceManualZeroView();
    public DevicePowerMatchView PowerMatchView { get; } = new DevicePowerMatchView();
    public DeviceCadenceOnlyView CadenceOnlyView { get; } = new DeviceCadenceOnlyView();
    public DeviceCompuTrainerView CompuTrainerView { get; } = new DeviceCompuTrainerView();

    public DeviceViewContent()
    {
      // The panels are shown in this order from top to bottom.
      _stack.AddSubviews(
        Name,
        TrainerModeView,
        PowerMatchView, SpindownView,
        ManualZeroView,
        CadenceOnlyView,
        CompuTrainerView);

      // The stack is pinned to the clip view's left, top and right but not to its bottom, so its
      // height comes from its panels and sets the scrollable range.
      _scrollView.DocumentView = _stack;

      _scrollView.AddConstraints(
        _stack.WithSameLeft(_scrollView.ContentView),
        _stack.WithSameTop(_scrollView.ContentView),
        _stack.WithSameRight(_scrollView.ContentView));

      AddSubview(_scrollView);

      AddConstraints(_scrollView.SameAs(this));
      
      // On every scroll event, whatever its value, both mode select lists get the same Toggle
      // call, and the flag is then forwarded to ShowDropShadow, which DeviceView watches to show
      // its gradient.
      _scrollView.Scrolled.Subscribe(isScrolled =>
                                     {
                                       TrainerModeView.Mode.Input.Toggle(false, true);
                                       PowerMatchView.Mode.Input.Toggle(false, true);
                                       ShowDropShadow.OnNext(isScrolled);
                                     }).RegisterWith(this);
    }

    /// <summary>
    /// Like the subheader's setters, each of these refreshes the stack after the change so the
    /// collapsed layout picks up the new visibility.
    /// </summary>
    public bool TrainerModeViewHidden
    {
      get { return TrainerModeView.Hidden; }
      set
      {
        TrainerModeView.Hidden = value;
        _stack.Refresh();
      }
    }

    public bool SpindownViewHidden
    {
      get { return SpindownView.Hidden; }
      set
      {
        SpindownView.Hidden = value;
        _stack.Refresh();
      }
    }

    public bool ManualZeroViewHidden
    {
      get { return ManualZeroView.Hidden; }
      set
      {
        ManualZeroView.Hidden = value;
        _stack.Refresh();
      }
    }

    public bool PowerMatchViewHidden
    {
      get { return PowerMatchView.Hidden; }
      set
      {
        PowerMatchView.Hidden = value;
        _stack.Refresh();
      }
    }

    public bool CadenceOnlyViewHidden
    {
      get { return CadenceOnlyView.Hidden; }
      set
      {
        CadenceOnlyView.Hidden = value;
        _stack.Refresh();
      }
    }

    public bool CompuTrainerViewHidden
    {
      get { return CompuTrainerView.Hidden; }
      set
      {
        CompuTrainerView.Hidden = value;
        _stack.Refresh();
      }
    }

    /// <summary>
    /// Runs after base layout so that both heights are current. For example, a 600-point stack in a
    /// 400-point scroll view allows elastic scrolling, while a 300-point stack turns it off, so
    /// short content does not rubber-band.
    /// </summary>
    public override void Layout()
    {
      base.Layout();
      _scrollView.VerticalScrollElasticity = _stack.Bounds.Height > _scrollView.Bounds.Height ? NSScrollElasticity.Allowed : NSScrollElasticity.None;
    }
  }

  public class TrainerModeView : View
  {
    /// <summary>
    /// Select list for the trainer mode, styled black on white with a 40-point item height set in
    /// the constructor.
    /// </summary>
    public InputGroup<SelectList> Mode { get; } = new InputGroup<SelectList>("MODE")
                                                  {
                                                    Input =
                                                    {
                                                      ArrowColor = Colors.Black,
                                                      BackgroundColor = Colors.White,
                                                      FontSize = 18,
                                                      TextColor = Colors.Black,
                                                    },
                                                    TranslatesAutoresizingMaskIntoConstraints = false
                                                  };

    public InputGroup<SettingSlider> Resistance { get; } = new InputGroup<SettingSlider>("RESISTANCE")
                                                           { TranslatesAutoresizingMaskIntoConstraints = false };

    public InputGroup<SettingSlider> Level { get; } = new InputGroup<SettingSlider>("LEVEL") { TranslatesAutoresizingMaskIntoConstraints = false };

    public TrainerModeView()
    {
      Mode.Input.HoverItemBackgroundColor = Colors.BlueLight;
      Mode.Input.SelectedItemBackgroundColor = Colors.BlueLight;
      Mode.Input.SelectedItemTextColor = Colors.Black;
      Mode.Input.UnselectedItemBackgroundColor = Colors.White;
      Mode.Input.UnselectedItemTextColor = Colors.Black;
      Mode.Input.BorderColor = Colors.GreyLighter;
      Mode.Input.BorderColorHover = Colors.Charcoal;
      Mode.Input.BorderColorSelected = Colors.Blue;
      Mode.Input.ItemSeperatorColor = Colors.White;
      Mode.Input.ItemHeight = 40;


      // Resistance runs from 0 to 100, and Level runs from 0 to 9.
      Resistance.Input.SetRange(0, 100);
      Level.Input.SetRange(0, 9);

      AddSubview(Mode);
      AddSubview(Resistance);
      AddSubview(Level);

      // Mode has a fixed width of 245 points and takes the full height. Resistance fills the rest
      // of the width, 20 points to its right.
      AddConstraints(
        Mode.WithSameLeft(this),
        Mode.WithSameTop(this),
        Mode.WithSameBottom(this),
        Mode.Width().EqualTo(245));

      AddConstraints(
        Resistance.ToRightOf(Mode, 20),
        Resistance.WithSameTop(this),
        Resistance.WithSameRight(this),
        Resistance.WithSameBottom(this));

      // Level copies Resistance's frame exactly, so the two sliders occupy the same slot.
      AddConstraints(Level.SameAs(Resistance));
    }
  }

  public class DeviceSpindownView : View
  {
    public SpindownDataView DataView { get; } = new SpindownDataView { TranslatesAutoresizingMaskIntoConstraints = false };

    public DeviceSpindownView()
    {
      var description = new TextBlock
                        {
                          FontSize = 12,
                          StringValue = "Perform a quick spindown calibration before riding to ensure accurate power readings.",
                          TextColor = Colors.Grey,
                          TranslatesAutoresizingMaskIntoConstraints = false
                        };

      // A low horizontal compression resistance lets the long description give way to the panel's
      // width rather than widening it.
      description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

      var title = new TextBlock
                  {
                    FontFamily = "SFUIDisplay-Bold",
                    FontSize = 16,
                    StringValue = "Spindown Calibration",
                    TextColor = Colors.Charcoal,
                    TranslatesAutoresizingMaskIntoConstraints = false
                  };

      AddSubview(title);
      AddSubview(description);
      AddSubview(DataView);

      AddConstraints(title.WithSameLeft(this),
                     title.WithSameTop(this));

      AddConstraints(description.WithSameLeft(this),
                     description.Below(title),
                     description.WithSameRight(this));

      // DataView is the only child pinned to the bottom, so it closes the vertical chain title,
      // description, 15-point gap, data.
      AddConstraints(DataView.WithSameLeft(this),
                     DataView.Below(description, 15),
                     DataView.WithSameRight(this),
                     DataView.WithSameBottom(this));
    }

    /// <summary>
    /// Passes through DataView's button so callers can wire the calibration action without reaching
    /// into DataView.
    /// </summary>
    public NSButton CalibrateButton
    {
      get { return DataView.CalibrateButton; }
    }

    public class SpindownDataView : View
    {
      public TextBlock NoData { get; } =
        new TextBlock
        {
          FontFamily = "SFUIDisplay-Bold",
          FontSize = 12,
          StringValue = "No spindown data. Calibration Recommended.",
          TextColor = Colors.Grey,
          TranslatesAutoresizingMaskIntoConstraints = false
        };
      
      public TextBlock Updated { get; } =
        new TextBlock
        {
          FontFamily = "SFUIDisplay-Bold",
          TextColor = Colors.Grey,
          TranslatesAutoresizingMaskIntoConstraints = false
        };
      
      public TextBlock DateLabel { get; } =
        new TextBlock
        {
          FontFamily = "SFUIDisplay-Bold",
          FontSize = 12,
          StringValue = "DATE",
          TextColor = Colors.GreyLight,
          TranslatesAutoresizingMaskIntoConstraints = false
        };

      public NSButton CalibrateButton { get; } =
        new OutlinedButton(false)
        {
          Style = OutlineButtonStyle.Light,
          Title = "Calibrate",
          TranslatesAutoresizingMaskIntoConstraints = false
        };

      public SpindownDataView()
      {
        AddSubview(NoData);
        AddSubview(Updated);
        AddSubview(DateLabel);
        AddSubview(CalibrateButton);
        
        // NoData is centred vertically on the button, and its right edge stays at least 10 points
        // before the button's left edge.
        AddConstraints(NoData.WithSameLeft(this),
                       NoData.WithSameCenterY(CalibrateButton),
                       NoData.Right().LessThanOrEqualTo(0).LeftOf(CalibrateButton).Minus(10));
        
        AddConstraints(Updated.WithSameLeft(this),
                       Updated.WithSameTop(this));
        
        // Updated and DateLabel stack at the top left. DateLabel's bottom and the button's bottom
        // may not pass this view's bottom.
        AddConstraints(DateLabel.WithSameLeft(this),
                       DateLabel.Below(Updated),
                       DateLabel.Bottom().LessThanOrEqualTo(0).BottomOf(this));

        // The button sits at the top right and is 40 points high.
        AddConstraints(CalibrateButton.WithSameTop(this),
                       CalibrateButton.WithSameRight(this),
                       CalibrateButton.Bottom().LessThanOrEqualTo(0).BottomOf(this),
                       CalibrateButton.Height().EqualTo(40));
      }
    }
  }
}
