/*
 * Draws a red banner with a bold "Warning:" label and a "No Internet Connection" message in white,
 * side by side. Its height comes from the labels, which are pinned to its top and bottom;
 * MainContentView slides it in by that height.
 */
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views {
    public class NoInternetWarningView : View {
        public NoInternetWarningView() {
            BackgroundColor = Colors.Red;
            var warningTextBlock = new TextBlock {
                FontFamily = "SFUIDisplay-Bold",
                StringValue = "Warning:",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            var nointernetconnectionTextBlock = new TextBlock {
                StringValue = "No Internet Connection",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(warningTextBlock);
            AddSubview(nointernetconnectionTextBlock);

            // The bold label is inset 6 points and spans the full height, so it gives the banner
            // its height.
            this.AddConstraints(
                warningTextBlock.AtLeftOf(this, 6),
                warningTextBlock.WithSameTop(this),
                warningTextBlock.WithSameBottom(this));

            // Zero gap and a shared baseline keep the two labels reading as one line despite their
            // different fonts.
            this.AddConstraints(
                nointernetconnectionTextBlock.ToRightOf(warningTextBlock, 0),
                nointernetconnectionTextBlock.WithSameBaseline(warningTextBlock));
        }
    }
}
