/*
 * Places the Save Changes and Cancel buttons side by side, each filling the footer's full height,
 * with each button's width left to the button itself.
 */
using AppKit;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.Views
{
    public class ProfileViewFooter : Controls.Base.View
    {
        public NSButton SaveButton { get; } = new OutlinedButton {
            Style = OutlineButtonStyle.Green,
            Title = "Save Changes",
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public NSButton CancelButton { get; } = new OutlinedButton {
            Style = OutlineButtonStyle.Light,
            Title = "Cancel",
            TranslatesAutoresizingMaskIntoConstraints = false,
        };


        public ProfileViewFooter()
        {
            AddSubview(SaveButton);
            AddSubview(CancelButton);

            // SaveButton & CancelButton

            AddConstraints(
                SaveButton.WithSameLeft(this),
                SaveButton.WithSameTop(this),
                SaveButton.WithSameBottom(this)
            );

            // Cancel sits 20 points to the right of Save and nothing pins it to the right edge, so
            // both buttons stay left-aligned whatever the footer's width.
            AddConstraints(
                CancelButton.ToRightOf(SaveButton, 20),
                CancelButton.WithSameTop(this),
                CancelButton.WithSameBottom(this)
            );
        }
    }
}
