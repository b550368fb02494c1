using AppKit;
using CoreGraphics;
using System.Linq;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
  /// <summary> Notification prompt with configurable buttons. </summary>
  public class NotificationPromptView : View
  {
    /// <summary> Constructor. </summary>
    public NotificationPromptView()
    {
      BackgroundColor = Colors.White;

      // A low compression resistance lets the description wrap within the 340-point cap.
      TextDescription.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
      if (AppDelegate.IsYosemite)
      {
        TextDescription.PreferredMaxLayoutWidth = 340;
      }

      var verticalStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
      // _buttons is declared below the constructor, but field initialisers run before the
      // constructor body, so it is already created here. It starts empty: a button appears only
      // after its text property is set to non-blank text.
      verticalStack.AddSubviews(
        Title,
        TextDescription,
        new Spacer(new CGSize(10, 10)),
        _buttons);

      AddSubview(verticalStack);

      this.AddConstraints(
        verticalStack.AtLeftOf(this, 30),
        verticalStack.AtTopOf(this, 40),
        verticalStack.AtRightOf(this, 30),
        verticalStack.AtBottomOf(this, 40),
        verticalStack.Width().LessThanOrEqualTo(340));
    }

    /// <summary>
    /// Holds only the buttons whose text is currently non-blank.
    /// </summary>
    readonly HorizontalStackView _buttons = new HorizontalStackView(20, false);

    /// <summary> The primary text description of the prompt. </summary>
    public TextBlock TextDescription { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      FontSize = 18,
      TextColor = Colors.Grey,
    };

    /// <summary> The title of the prompt. </summary>
    public TextBlock Title { get; } = new TextBlock
    {
      Alignment = NSTextAlignment.Center,
      FontFamily = "SFUIDisplay-Bold",
      FontSize = 24,
      TextColor = Colors.Grey
    };

    /// <summary> The blue button. </summary>
    public NSButton BlueButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Blue
    };

    /// <summary> The gray button. </summary>
    public NSButton GrayButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Light
    };

    /// <summary> The green button. </summary>
    public NSButton GreenButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Green
    };

    /// <summary> The red button. </summary>
    public NSButton RedButton { get; } = new OutlinedButton(false)
    {
      Style = OutlineButtonStyle.Red
    };

    /// <summary> Cancel text, updates the title of the button as well. </summary>
    public string GrayButtonText
    {
      get { return GrayButton.Title; }
      set
      {
        // Inserting below with a null reference view puts Gray at the start of the subview list.
        // Setting it again moves it back there.
        if (SetTitle(GrayButton, value))
        {
          _buttons.AddSubview(GrayButton, NSWindowOrderingMode.Below, null);
        }
      }
    }

    /// <summary> Sets the blue button as being visible. </summary>
    public string BlueButtonText
    {
      get { return BlueButton.Title; }
      set
      {
        // Blue is inserted just below Green when Green is present, so Green stays last. Otherwise
        // Blue is appended, and a Green set later is still appended after it.
        if (SetTitle(BlueButton, value))
        {
          if (_buttons.Subviews.Contains(GreenButton))
          {
            _buttons.AddSubview(BlueButton, NSWindowOrderingMode.Below, GreenButton);
          }
          else
          {
            _buttons.AddSubview(BlueButton);
          }
        }
      }
    }

    /// <summary> Sets the red button as being visible. </summary>
    public string RedButtonText
    {
      get { return RedButton.Title; }
      set
      {
        if (SetTitle(RedButton, value))
        {
          // This uses the same rule as Blue: insert before Green when present, so Green remains
          // last whatever order the texts are set in.
          if (_buttons.Subviews.Contains(GreenButton))
          {
            _buttons.AddSubview(RedButton, NSWindowOrderingMode.Below, GreenButton);
          }
          else
          {
            _buttons.AddSubview(RedButton);
          }
        }
      }
    }

    /// <summary> Sets the green button as being visible. </summary>
    public string GreenButtonText
    {
      get { return GreenButton.Title; }
      set
      {
        if (SetTitle(GreenButton, value))
        {
          // Special case, green button should always be displayed last in the list.
          _buttons.AddSubview(GreenButton);
        }
      }
    }

    /// <summary>
    /// Stores the value as the button's title, with null becoming empty. A blank or whitespace-only
    /// title removes the button from the stack and returns false. For example, "  " is kept as the
    /// title, but the button is hidden.
    /// </summary>
    static bool SetTitle(NSButton button, string value)
    {
      string title = button.Title = value ?? string.Empty;
      if (string.IsNullOrWhiteSpace(title))
      {
        button.RemoveFromSuperview();
        return false;
      }

      return true;
    }
  }
}
