/*
 * Draws a green banner with a bold "Update Available:" label followed by a restart message, both
 * in white, in one line. It has no fixed height of its own: the labels are pinned to its top and
 * bottom, so the text decides how tall it is.
 */
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class ElectronUpdateView : View
    {
        public ElectronUpdateView()
        {
            BackgroundColor = Colors.Green;
            var titleTextBlock = new TextBlock
            {
                FontFamily = "SFUIDisplay-Bold",
                StringValue = "Update Available:",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            var messageTextBlock = new TextBlock
            {
                StringValue = "Please restart ElneTia to install this update",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(titleTextBlock);
            AddSubview(messageTextBlock);

            // The title sits 6 points from the left edge and spans the full height, which gives
            // the banner its height.
            this.AddConstraints(
                titleTextBlock.AtLeftOf(this, 6),
                titleTextBlock.WithSameTop(this),
                titleTextBlock.WithSameBottom(this));

            // The message starts right at the title's trailing edge with no gap and shares its
            // baseline, so both texts line up even though the title is bold.
            this.AddConstraints(
                messageTextBlock.ToRightOf(titleTextBlock, 0),
                messageTextBlock.WithSameBaseline(titleTextBlock));
        }
    }
}
