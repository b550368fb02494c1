/*
 * Lays out a form of three labelled drop-down lists (manufacturer, model and resistance) stacked
 * top to bottom with identical styling. The constraint chain runs from the top label down to the
 * resistance list. That list's bottom is tied to the view's bottom, so the stacked content decides
 * the view's height.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
  public class VirtualPowerDeviceInputView : ElneTia.Mac.Controls.Base.View
  {
    /// <summary>
    /// CreateSelectList runs once per property initializer, so each of the three properties gets
    /// its own SelectList instance.
    /// </summary>
    public SelectList ManufacturerInput { get; } = CreateSelectList();

    public TextBlock ModelLabel { get; } = new ProfileLabel("MODEL")
    {
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public SelectList ModelInput { get; } = CreateSelectList();

    public TextBlock ResistanceLabel { get; } = new ProfileLabel("RESISTANCE")
    {
      TranslatesAutoresizingMaskIntoConstraints = false
    };

    public SelectList ResistanceInput { get; } = CreateSelectList();

    public VirtualPowerDeviceInputView()
    {
      var manufacturerLabel = new ProfileLabel("MANUFACTURER")
      {
        TranslatesAutoresizingMaskIntoConstraints = false
      };

      AddSubview(manufacturerLabel);
      AddSubview(ManufacturerInput);
      AddSubview(ModelLabel);
      AddSubview(ModelInput);
      AddSubview(ResistanceLabel);
      AddSubview(ResistanceInput);

      this.AddConstraints(
        manufacturerLabel.WithSameLeft(this),
        manufacturerLabel.AtTopOf(this, 30f)
      );

      this.AddConstraints(
        ManufacturerInput.WithSameLeft(this),
        ManufacturerInput.Below(manufacturerLabel),
        ManufacturerInput.WithSameRight(this),
        ManufacturerInput.Height().EqualTo(34f)
      );

      this.AddConstraints(
        ModelLabel.WithSameLeft(this),
        ModelLabel.Below(ManufacturerInput, 30f)
      );

      // The model and resistance lists copy the manufacturer list's 34-point height instead of
      // repeating the number, so changing that one constant resizes all three.
      this.AddConstraints(
        ModelInput.WithSameLeft(this),
        ModelInput.Below(ModelLabel),
        ModelInput.WithSameRight(this),
        ModelInput.WithSameHeight(ManufacturerInput)
      );

      this.AddConstraints(
        ResistanceLabel.WithSameLeft(this),
        ResistanceLabel.Below(ModelInput, 30f)
      );

      this.AddConstraints(
        ResistanceInput.WithSameLeft(this),
        ResistanceInput.Below(ResistanceLabel),
        ResistanceInput.WithSameRight(this),
        ResistanceInput.WithSameHeight(ManufacturerInput),
        ResistanceInput.WithSameBottom(this)
      );
    }

    /// <summary>
    /// Builds a SelectList with the shared look: 18-point black text on white, a blue border when
    /// selected, light blue for selected and hovered items, 40-point item rows and a "Please
    /// Choose..." placeholder.
    /// </summary>
    private static SelectList CreateSelectList()
    {
      return new SelectList
      {
        FontSize = 18f,
        ArrowColor = Colors.Black,
        BackgroundColor = Colors.White,
        BorderColor = Colors.GreyLighter,
        BorderColorHover = Colors.Charcoal,
        BorderColorSelected = Colors.Blue,
        TextColor = Colors.Black,
        SelectedItemTextColor = Colors.Black,
        SelectedItemBackgroundColor = Colors.BlueLight,
        UnselectedItemTextColor = Colors.Black,
        UnselectedItemBackgroundColor = Colors.White,
        HoverItemBackgroundColor = Colors.BlueLight,
        ItemSeperatorColor = Colors.White,
        ItemHeight = 40f,
        Placeholder = "Please Choose...",
        TranslatesAutoresizingMaskIntoConstraints = false
      };
    }
  }
}
