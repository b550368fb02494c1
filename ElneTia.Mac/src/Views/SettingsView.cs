using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using Foundation;
using System;
using ElneTia.Desktop;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using static ElneTia.Mac.ViewElements.Shapes;

namespace ElneTia.Mac.Views
{
  /// <summary> View for fields in settings. </summary>
  public class SettingsView : ElneTia.Mac.Controls.Base.View, IModalView
  {
    /// <summary> Constructor. </summary>
    public SettingsView()
    {
      // Subviews are added before any constraint that names them, because AppKit requires both
      // sides of a constraint to share a view hierarchy when the constraint is added.
      CapturesMouse = true;

      AddSubview(Header);
      AddSubview(Inputs);
      AddSubview(Footer);

      this.AddConstraints(
        Header.AtLeftOf(this, 60),
        Header.AtTopOf(this, 30),
        Header.AtRightOf(this, 30),
        Header.Height().EqualTo(80));

      // Inputs take their left and right edges from Header, so changing the Header insets moves
      // all three rows together.
      this.AddConstraints(
        Inputs.WithSameLeft(Header),
        Inputs.Below(Header, 30),
        Inputs.WithSameRight(Header));

      // The footer's top is only bounded below by Inputs, so any extra height becomes a gap above
      // the footer. Minimum height is 30 + 80 + 30 + Inputs + 40 + 30, which is 210 plus the
      // Inputs height.
      this.AddConstraints(
        Footer.WithSameLeft(Header),
        Footer.Top().GreaterThanOrEqualTo().BottomOf(Inputs),
        Footer.WithSameRight(Header),
        Footer.AtBottomOf(this, 30),
        Footer.Height().EqualTo(40));
    }

    /// <summary> Constructor. </summary>
    /// <param name="ptr"> Pointer to data. </param>
    public SettingsView(IntPtr ptr)
      : base(ptr)
    {
    }

    /// <summary> The header of the view. </summary>
    public SettingsViewHeader Header { get; } = new SettingsViewHeader { TranslatesAutoresizingMaskIntoConstraints = false };

    /// <summary> The inputs for the view. </summary>
    public SettingsViewInputs Inputs { get; } = new SettingsViewInputs { TranslatesAutoresizingMaskIntoConstraints = false };

    /// <summary> The footer of the view. </summary>
    public SettingsViewFooter Footer { get; } = new SettingsViewFooter { TranslatesAutoresizingMaskIntoConstraints = false };

    /// <summary> Observable triggered when settings are shown. </summary>
    public Subject<bool> Shown { get; } = new Subject<bool>();

    /// <summary> Global width of the modal object. </summary>
    public nfloat ModalWidth
    {
      // If the modal is laid out at this width, the left inset of 60 and right inset of 30 leave
      // 537 − 90 = 447 points for the header, inputs and footer.
      get { return 537; }
    }
  }

  /// <summary> Header for settings view. </summary>
  public class SettingsViewHeader : PaintedView
  {
    /// <summary> Constructor. </summary>
    public SettingsViewHeader()
    {
      SetPainter(
        r =>
        {
          // The line is drawn at r.Height − 1 so that a 1-point stroke stays inside the bounds.
          DrawHorizontalLine(
            thickness: 1,
            color: Colors.GreyLighter,
            at: new CGPoint(0, r.Height - 1),
            width: r.Width);
        });

      AddSubview(Title);
      AddSubview(VersionNumber);

      this.AddConstraints(
        Title.AtTopOf(this, 30),
        Title.AtLeftOf(this, 30));

      // VersionNumber is centred vertically on Title rather than pinned to the top, so the
      // 16-point text lines up with the 28-point title.
      this.AddConstraints(
        VersionNumber.AtRightOf(this, 30),
        VersionNumber.WithSameCenterY(Title));
    }

    /// <summary> Title control. </summary>
    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Left,
      FontFamily = FontNames.RobotoRegular,
      FontSize = 28,
      StringValue = "ElneTia Settings",
      TextColor = Colors.Grey
    };

    /// <summary> The version of the software. </summary>
    public TextBlock VersionNumber { get; } = new TextBlock
    {
      FontFamily = FontNames.RobotoThin,
      FontSize = 16,
      StringValue = "Version : " + StringUtils.ValueOrEmpty(AppVersion.BuildVersion),
      TextColor = Colors.GreyLight
    };
  }

  /// <summary> Input fields for settings. </summary>
  public class SettingsViewInputs : ElneTia.Mac.Controls.Base.View
  {
    /// <summary> Constructor. </summary>
    public SettingsViewInputs()
    {
      // No label text is set here, so this group keeps the String.Empty label from SettingsGroup.
      PowerSmoothingSetting = new SettingsGroup(PowerSmoothingSlider);

      InstructionalTextSetting = new SettingsGroup(InstructionalTextCheckbox)
      {
        Label = { StringValue = "Show Instructional Text" }
      };

      PedalToPlaySetting = new SettingsGroup(PedalToPlayCheckbox)
      {
        Label = { StringValue = "Pedal to Resume/Pause" }
      };

      EnableSoundSetting = new SettingsGroup(EnableSoundCheckbox)
      {
        Label = { StringValue = "Interval Sounds" }
      };

      EnableWorkoutTextSoundSetting = new SettingsGroup(EnableWorkoutTextSoundCheckbox)
      {
        Label = { StringValue = "Instructional Text Sounds" }
      };

      VolumeSetting = new SettingsGroup(BeepVolumeSlider)
      {
        Label = { StringValue = "Sound Volume" },
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      var powerSmoothingSection = AddSection(
        "POWER SMOOTHING",
        PowerSmoothingSetting);

      // Groups are added after the section title in the order they are listed here.
      var workoutOptionsSection = AddSection(
        "WORKOUT OPTIONS",
        PedalToPlaySetting,
        InstructionalTextSetting,
        EnableWorkoutTextSoundSetting,
        EnableSoundSetting,
        VolumeSetting);

      this.AddConstraints(
        powerSmoothingSection.WithSameLeft(this),
        powerSmoothingSection.WithSameTop(this),
        powerSmoothingSection.WithSameRight(this));

      // Pinning the last section to the bottom means the Inputs height comes from its content.
      // Each SettingsGroup is 50 points high, so the five groups here make 250 points plus the
      // section title.
      this.AddConstraints(
        workoutOptionsSection.WithSameLeft(this),
        workoutOptionsSection.Below(powerSmoothingSection, 30),
        workoutOptionsSection.WithSameRight(this),
        workoutOptionsSection.WithSameBottom(this));

      this.AddConstraints(
        PowerSmoothingSlider.Width().EqualTo(120));

      this.AddConstraints(
        BeepVolumeSlider.Width().EqualTo(120));
    }

    /// <summary> Group of settings inputs for power smoothing. </summary>
    public SettingsGroup PowerSmoothingSetting { get; }

    /// <summary> Group of settings for showing instructions. </summary>
    SettingsGroup InstructionalTextSetting { get; }

    /// <summary> Group of settings for pedal to play. </summary>
    SettingsGroup PedalToPlaySetting { get; }

    /// <summary> Group of settings for playing sounds. </summary>
    SettingsGroup EnableSoundSetting { get; }

    /// <summary> Group of settings for playing workout text sounds. </summary>
    SettingsGroup EnableWorkoutTextSoundSetting { get; }

    /// <summary> Group of settings for volume. </summary>
    SettingsGroup VolumeSetting { get; }

    /// <summary> Slider for power smoothing. </summary>
    public SettingSlider PowerSmoothingSlider { get; } = new SettingSlider(0, 30) { TranslatesAutoresizingMaskIntoConstraints = false };

    /// <summary> Checkbox for instructional text. </summary>
    public SettingCheckbox InstructionalTextCheckbox { get; } = new SettingCheckbox();

    /// <summary> Checkbox for pedal to play. </summary>
    public SettingCheckbox PedalToPlayCheckbox { get; } = new SettingCheckbox();

    /// <summary> Checkbox for enabling sounds. </summary>
    public SettingCheckbox EnableSoundCheckbox { get; } = new SettingCheckbox();

    /// <summary> Checkbox for enabling sounds. </summary>
    public SettingCheckbox EnableWorkoutTextSoundCheckbox { get; } = new SettingCheckbox();

    /// <summary> Slider for beep volume. </summary>
    public SettingSlider BeepVolumeSlider { get; } = new SettingSlider(0, 100) { TranslatesAutoresizingMaskIntoConstraints = false };

    /// <summary>
    /// Builds a stack holding a title followed by the groups and adds it to this view. Autoresizing
    /// translation is off, so the caller must position the returned stack with constraints.
    /// </summary>
    VerticalStackView AddSection(string title, params NSView[] groups)
    {
      var verticalStack = new VerticalStackView(0, false) { TranslatesAutoresizingMaskIntoConstraints = false };
      verticalStack.AddSubview(new TextBlock
      {
        FontFamily = "SFUIDisplay-Bold",
        FontSize = 12,
        StringValue = title,
        TextColor = Colors.GreyLight
      });

      verticalStack.AddSubviews(groups);
      AddSubview(verticalStack);
      return verticalStack;
    }
  }

  /// <summary> Container class for logical settings. </summary>
  public class SettingsGroup : Button
  {
    /// <summary>
    /// Fixed at construction, because the painters read it on every draw.
    /// </summary>
    readonly bool _drawDivider;

    /// <summary> Constructor. </summary>
    /// <param name="control"> The control object </param>
    public SettingsGroup(Button control, bool drawDivider = true)
      : base(false, false)
    {
      _drawDivider = drawDivider;
      this.AddSubview(Label);

      // Autoresizing translation must be off so that the control's mask does not add constraints
      // that clash with the centre and right constraints below.
      control.TranslatesAutoresizingMaskIntoConstraints = false;
      AddSubview(Control = control);

      this.AddConstraints(
        Label.WithSameLeft(this),
        Label.WithSameCenterY(this));

      this.AddConstraints(
        Control.WithSameCenterY(this),
        Control.WithSameRight(this));

      // All three states use the same drawing, so hover and selection look like the normal state.
      // The only optional part is the divider.
      SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
      SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
      SetPainter(r => Draw(r, ControlState.Selected), ControlState.Selected);
    }

    /// <summary> Label for the group of controls. </summary>
    public TextBlock Label { get; } = new TextBlock
    {
      FontSize = 20,
      StringValue = String.Empty,
      TextColor = Colors.Black,
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    /// <summary> Control of group. </summary>
    public NSView Control { get; }

    public override CGSize IntrinsicContentSize
    {
      // A width of 0 leaves the width to constraints, while the height of 50 gives every settings
      // row the same fixed height.
      get { return new CGSize(0, 50); }
    }

    void Draw(CGRect r, ControlState state)
    {
      if (_drawDivider)
      {
        // The line sits one point above r.Bottom and spans the full width, marking the bottom edge
        // of each row.
        DrawHorizontalLine(
          thickness: 1,
          color: Colors.GreyLighter,
          at: new CGPoint(r.Left, r.Bottom - 1),
          width: r.Width);
      }
    }
  }

  /// <summary> Footer for the settings panel. </summary>
  public class SettingsViewFooter : ElneTia.Mac.Controls.Base.View
  {
    /// <summary> Constructor. </summary>
    public SettingsViewFooter()
    {
      AddSubview(CloseButton);
      AddSubview(CancelButton);

      // Pinning both the top and the bottom makes each button fill the footer's 40-point height.
      this.AddConstraints(
        CloseButton.WithSameLeft(this),
        CloseButton.WithSameTop(this),
        CloseButton.WithSameBottom(this));

      // Cancel is placed 20 points to the right of Close, and nothing pins it to the right edge.
      this.AddConstraints(
        CancelButton.ToRightOf(CloseButton, 20),
        CancelButton.WithSameTop(this),
        CancelButton.WithSameBottom(this));
    }

    /// <summary> Close button. </summary>
    public NSButton CloseButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Green,
      Title = "Close",
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    /// <summary> Cancel button. </summary>
    public NSButton CancelButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light,
      Title = "Cancel",
      TranslatesAutoresizingMaskIntoConstraints = false
    };
  }
}
