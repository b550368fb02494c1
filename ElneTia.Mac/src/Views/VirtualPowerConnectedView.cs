/*
 * Displays the connected VirtualPower state: a heading, a Settings button, and four
 * value-over-label columns for trainer make, model, resistance and watts. Constraints place the
 * heading and Settings button, while Layout places the columns by hand from their fitted text
 * sizes. ButtonOverlaps compares Settings with the column span to choose one of two arrangements.
 * IntrinsicContentSize uses the same test to report 194 instead of 124 points tall. The Frame
 * setter feeds size changes back into that height and into layout.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerConnectedView : ElneTia.Mac.Controls.Base.View
  {
    private readonly VirtualPowerHeadingView _heading = new VirtualPowerHeadingView
    {
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public NSButton Settings { get; } = new OutlinedButton
    {
      BackgroundColor = Colors.CharcoalDarker,
      Style = OutlineButtonStyle.Dark,
      Title = "Settings",
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public TextBlock TrainerMakeValue { get; } = new TextBlock
    {
      FontSize = 19,
      TextColor = Colors.GreyLight
    };

    public TextBlock TrainerMakeLabel { get; } = new TextBlock
    {
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 12,
      StringValue = "TRAINER MAKE",
      TextColor = Colors.Grey
    };

    public TextBlock TrainerModelValue { get; } = new TextBlock
    {
      FontSize = 19,
      TextColor = Colors.GreyLight,
    };

    public TextBlock TrainerModelLabel { get; } = new TextBlock
    {
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 12,
      StringValue = "TRAINER MODEL",
      TextColor = Colors.Grey
    };

    public TextBlock ResistanceValue { get; } = new TextBlock
    {
      FontSize = 19,
      TextColor = Colors.GreyLight
    };

    public TextBlock ResistanceLabel { get; } = new TextBlock
    {
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 12,
      StringValue = "RESISTANCE",
      TextColor = Colors.Grey
    };

    public TextBlock WattsValue { get; } = new TextBlock
    {
      FontSize = 19,
      TextColor = Colors.GreyLight
    };

    public TextBlock WattsLabel { get; } = new TextBlock
    {
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 12,
      StringValue = "WATTS",
      TextColor = Colors.Grey
    };

    public VirtualPowerConnectedView()
    {
      BackgroundColor = Colors.CharcoalDarker;

      AddSubview(_heading);
      AddSubview(TrainerMakeValue);
      AddSubview(TrainerMakeLabel);
      AddSubview(TrainerModelValue);
      AddSubview(TrainerModelLabel);
      AddSubview(ResistanceValue);
      AddSubview(ResistanceLabel);
      AddSubview(WattsValue);
      AddSubview(WattsLabel);
      AddSubview(Settings);

      this.AddConstraints(
        _heading.AtLeftOf(this, 34f),
        _heading.AtTopOf(this, 30f)
      );

      this.AddConstraints(
        Settings.AtRightOf(this, 62f),
        Settings.WithSameCenterY(_heading)
      );
    }

    /// <summary>
    /// True when the Settings button's left edge is less than the horizontal span from the make
    /// label to the watts label plus 440. For example, a 300-point span gives a threshold of 740,
    /// so Settings at 700 makes this true. It reads the current frames, so the answer reflects the
    /// last layout pass.
    /// </summary>
    private bool ButtonOverlaps()
    {
      return Settings.Frame.Left < WattsLabel.Frame.X - TrainerMakeLabel.Frame.Left + 440;
    }

    public override CGRect Frame
    {
      get { return base.Frame; }
      // A new frame can change the ButtonOverlaps result, so the intrinsic height is recomputed
      // and a layout pass is requested to reposition the columns.
      set
      {
        base.Frame = value;
        InvalidateIntrinsicContentSize();
        NeedsLayout = true;
      }
    }
    public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, ButtonOverlaps() ? 194 : 124);

    /// <summary>
    /// Each text block is sized to its content before base.Layout, so the intrinsic widths read
    /// below match the current strings.
    /// </summary>
    public override void Layout()
    {
      TrainerMakeValue.SizeToFit();
      TrainerMakeLabel.SizeToFit();
      TrainerModelValue.SizeToFit();
      TrainerModelLabel.SizeToFit();
      ResistanceValue.SizeToFit();
      ResistanceLabel.SizeToFit();
      WattsValue.SizeToFit();
      WattsLabel.SizeToFit();
      base.Layout();

      // When the button overlaps, the columns start at the heading's left edge, 20 points past its
      // bottom. Otherwise they start 30 points right of the heading, at y 40.
      var buttonOverlaps = ButtonOverlaps();
      var origin = buttonOverlaps ? _heading.Frame.Left : _heading.Frame.Right + 30;
      var y = buttonOverlaps ? _heading.Frame.Bottom + 20 : 40;
      // Each column is as wide as the wider of its value and label, plus 30 of padding; an
      // 80-point value with a 95-point label gives 125.
      var width = Math.Max(TrainerMakeValue.IntrinsicContentSize.Width, TrainerMakeLabel.IntrinsicContentSize.Width) + 30;
      TrainerMakeValue.Frame = new CGRect(origin, y, width, 30);
      TrainerMakeLabel.Frame = new CGRect(TrainerMakeValue.Frame.Left, TrainerMakeValue.Frame.Bottom + 6, width, 30);


      width = Math.Max(TrainerModelValue.IntrinsicContentSize.Width, TrainerModelLabel.IntrinsicContentSize.Width) + 30;
      TrainerModelValue.Frame = new CGRect(TrainerMakeValue.Frame.Right, TrainerMakeValue.Frame.Top, width, TrainerMakeValue.Frame.Height);
      TrainerModelLabel.Frame = new CGRect(TrainerMakeLabel.Frame.Right, TrainerMakeLabel.Frame.Top, width, TrainerMakeLabel.Frame.Height);

      // A hidden resistance label collapses the whole resistance column to width 0, so the watts
      // column sits directly after the model column.
      width = ResistanceLabel.Hidden ? 0 : Math.Max(ResistanceValue.IntrinsicContentSize.Width, ResistanceLabel.IntrinsicContentSize.Width) + 30;
      ResistanceValue.Frame = new CGRect(TrainerModelValue.Frame.Right, TrainerModelValue.Frame.Top, width, TrainerModelValue.Frame.Height);
      ResistanceLabel.Frame = new CGRect(TrainerModelLabel.Frame.Right, TrainerModelLabel.Frame.Top, width, TrainerModelLabel.Frame.Height);

      width = Math.Max(WattsValue.IntrinsicContentSize.Width, WattsLabel.IntrinsicContentSize.Width) + 30;
      WattsValue.Frame = new CGRect(ResistanceValue.Frame.Right, ResistanceValue.Frame.Top, width, ResistanceValue.Frame.Height);
      WattsLabel.Frame = new CGRect(ResistanceLabel.Frame.Right, ResistanceLabel.Frame.Top, width, ResistanceLabel.Frame.Height);
    }
  }
}
