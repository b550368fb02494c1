/*
 * Builds the scrollable body of the profile form. Gender and units select lists come first, then
 * weight and FTP text fields side by side with labels under each, then a wheel circumference field
 * and an account information button. Each section label sits 30 points below the control above it.
 * The last button is pinned to the view's bottom, so the content alone sets the view's height. The
 * class exposes the controls publicly, arranges them and clears focus on request.
 */
using AppKit;
using Colors = ElneTia.Mac.Colors;
using ElneTia.Mac.Controls;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class ProfileViewInputs : Controls.Base.View
    {
        /// <summary>
        /// Shows the weight unit beside the WEIGHT label; its text is "()" until WeightUnits is
        /// set.
        /// </summary>
        private readonly ProfileLabel _weightUnitsLabel = new ProfileLabel("()") {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public NSButton AccountInformationButton { get; } = new ModalNavigationButton {
            Title = "Subscription Options",
            ToolTip = "View account information online",
            TranslatesAutoresizingMaskIntoConstraints = false,
        };
        
        public TextInput CircumferenceInput { get; } = new TextInput {
            Formatter = new IntegersOnlyInputFormatter(),
            TranslatesAutoresizingMaskIntoConstraints = false,
        };
        
        /// <summary>
        /// Both lists come from CreateSelectList, so they share fonts, colours and item height.
        /// </summary>
        public SelectList GenderInput { get; } = CreateSelectList();
        public SelectList UnitsInput { get; } = CreateSelectList();
        
        public TextInput WeightInput { get; } = new TextInput {
            Formatter = new NumbersOnlyInputFormatter(),
            TranslatesAutoresizingMaskIntoConstraints = false,
        };
        
        public ProfileLabel WeightErrorLabel { get; } = new ProfileLabel("Weight must between 1 - 1000") {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public TextInput FtpInput { get; } = new TextInput {
            Formatter = new IntegersOnlyInputFormatter(),
            TranslatesAutoresizingMaskIntoConstraints = false,
        };
        
        public ProfileLabel FtpErrorLabel { get; } = new ProfileLabel("FTP must between 1 - 1000") {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };
        

        public ProfileViewInputs()
        {
            // These two links make Tab move from weight to FTP to circumference.
            WeightInput.NextKeyView = FtpInput;
            FtpInput.NextKeyView = CircumferenceInput;
            
            var genderLabel = new ProfileLabel("GENDER") { TranslatesAutoresizingMaskIntoConstraints = false };
            var unitsLabel = new ProfileLabel("UNITS") { TranslatesAutoresizingMaskIntoConstraints = false };
            var weightLabel = new ProfileLabel("WEIGHT") { TranslatesAutoresizingMaskIntoConstraints = false };
            var ftpLabel = new ProfileLabel("FTP") { TranslatesAutoresizingMaskIntoConstraints = false };
            var circumferenceLabel = new ProfileLabel("WHEEL CIRCUMFERENCE (mm)") { TranslatesAutoresizingMaskIntoConstraints = false };
            var accountInformationLabel = new ProfileLabel("ACCOUNT INFORMATION") { TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(genderLabel);
            AddSubview(GenderInput);
            AddSubview(unitsLabel);
            AddSubview(UnitsInput);
            AddSubview(weightLabel);
            AddSubview(_weightUnitsLabel);
            AddSubview(WeightInput);
            AddSubview(WeightErrorLabel);
            AddSubview(ftpLabel);
            AddSubview(FtpInput);
            AddSubview(FtpErrorLabel);
            AddSubview(circumferenceLabel);
            AddSubview(CircumferenceInput);
            AddSubview(accountInformationLabel);
            AddSubview(AccountInformationButton);

            // The first label starts 70 points below the top, and each later section label is 30
            // points below the control above it.
            AddConstraints(
                genderLabel.WithSameLeft(this),
                genderLabel.AtTopOf(this, 70),
                genderLabel.WithSameRight(this)
            );

            // The gender list's 34-point height is the reference that the units, weight and
            // circumference inputs copy. FTP copies it through WeightInput.
            AddConstraints(
                GenderInput.WithSameLeft(genderLabel),
                GenderInput.Below(genderLabel),
                GenderInput.WithSameRight(this),
                GenderInput.Height().EqualTo(34)
            );
            
            AddConstraints(
                unitsLabel.WithSameLeft(this),
                unitsLabel.Below(GenderInput, 30),
                unitsLabel.WithSameRight(this)
            );

            AddConstraints(
                UnitsInput.WithSameLeft(unitsLabel),
                UnitsInput.Below(unitsLabel),
                UnitsInput.WithSameRight(this),
                UnitsInput.WithSameHeight(GenderInput)
            );

            AddConstraints(
                weightLabel.WithSameLeft(this),
                weightLabel.Below(UnitsInput, 30)
            );

            // Follows the WEIGHT label on the same baseline, so text such as "(units)" reads as
            // part of the heading.
            AddConstraints(_weightUnitsLabel.ToRightOf(weightLabel), _weightUnitsLabel.WithSameBaseline(weightLabel));

            // Weight takes a third of the view width less 20 points; at 450 points wide that is
            // 150 - 20 = 130. FTP copies this width and sits 30 points to its right.
            AddConstraints(
                WeightInput.WithSameLeft(weightLabel),
                WeightInput.Below(weightLabel),
                WeightInput.WithSameHeight(GenderInput),
                WeightInput.WithRelativeWidth(this, 1f / 3).Minus(20)
            );

            AddConstraints(
                WeightErrorLabel.WithSameLeft(WeightInput),
                WeightErrorLabel.Below(WeightInput),
                weightLabel.WithSameHeight(weightLabel)
            );

            // FTP's label shares the WEIGHT label's top rather than hanging below another control,
            // which keeps the two columns level.
            AddConstraints(
                ftpLabel.ToRightOf(WeightInput, 30),
                ftpLabel.WithSameTop(weightLabel)
            );

            AddConstraints(
                FtpInput.WithSameLeft(ftpLabel),
                FtpInput.Below(ftpLabel),
                FtpInput.WithSameHeight(WeightInput),
                FtpInput.WithSameWidth(WeightInput)
            );

            AddConstraints(
                FtpErrorLabel.WithSameLeft(FtpInput),
                FtpErrorLabel.Below(FtpInput),
                ftpLabel.WithSameHeight(ftpLabel)
            );

            AddConstraints(
                circumferenceLabel.WithSameLeft(this),
                circumferenceLabel.Below(FtpInput, 30),
                circumferenceLabel.WithSameRight(this)
            );

            AddConstraints(
                CircumferenceInput.WithSameLeft(circumferenceLabel),
                CircumferenceInput.Below(circumferenceLabel),
                CircumferenceInput.WithSameRight(this),
                CircumferenceInput.WithSameHeight(GenderInput)
            );
            
            AddConstraints(
                accountInformationLabel.WithSameLeft(this),
                accountInformationLabel.Below(CircumferenceInput, 30),
                accountInformationLabel.WithSameRight(this)
            );

            // Pinning this button's bottom to the view's bottom closes the vertical chain. That
            // chain is what gives the view a height inside the scroll view.
            AddConstraints(
                AccountInformationButton.WithSameLeft(this),
                AccountInformationButton.Below(accountInformationLabel, 15),
                AccountInformationButton.WithSameRight(this),
                AccountInformationButton.WithSameBottom(this)
            );
        }

        /// <summary>
        /// The setter wraps the value in parentheses, but the getter returns the label text
        /// unchanged, so setting "lb" reads back as "(lb)".
        /// </summary>
        public string WeightUnits
        {
            get => _weightUnitsLabel.StringValue;
            set => _weightUnitsLabel.StringValue = $"({value})";
        }

        /// <summary>
        /// ProfileView calls this on mouse-down. Both select lists get Toggle(true, true), then
        /// MakeFirstResponder(null) makes the window itself the first responder, which ends editing
        /// in any text field.
        /// </summary>
        public void LoseInputFocus()
        {
            GenderInput.Toggle(true, true);
            UnitsInput.Toggle(true, true);
            Window.MakeFirstResponder(null);
        }

        /// <summary>
        /// Static factory used by both select-list initialisers; each call returns a new list, so
        /// the two properties never share an instance.
        /// </summary>
        private static SelectList CreateSelectList()
        {
            return new SelectList {
                FontSize = 18,
                TextColor = Colors.Black,
                BackgroundColor = Colors.White,
                UnselectedItemTextColor = Colors.Black,
                SelectedItemTextColor = Colors.Black,
                UnselectedItemBackgroundColor = Colors.White,
                SelectedItemBackgroundColor = Colors.BlueLight,
                HoverItemBackgroundColor = Colors.BlueLight,
                BorderColor = Colors.GreyLighter,
                BorderColorHover = Colors.Charcoal,
                BorderColorSelected = Colors.Blue,
                ItemSeperatorColor = Colors.White,
                ItemHeight = 40,
                ArrowColor = Colors.Black,
                TranslatesAutoresizingMaskIntoConstraints = false,		
            };
        }
    }
}
