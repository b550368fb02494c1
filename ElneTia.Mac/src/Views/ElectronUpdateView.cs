using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// A green bar, laid out like NoInternetWarningView. Its height comes from the bold label,
    /// pinned top and bottom.
    /// </summary>
    public class ElectronUpdateView : View
    {
        public ElectronUpdateView()
        {
            BackgroundColor = Colors.Green;
            var warningTextBlock = new TextBlock
            {
                FontFamily = "SFUIDisplay-Bold",
                StringValue = "Update Available:",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            var nointernetconnectionTextBlock = new TextBlock
            {
                StringValue = "Please restart ElneTia to install this update",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(warningTextBlock);
            AddSubview(nointernetconnectionTextBlock);

            this.AddConstraints(
                warningTextBlock.AtLeftOf(this, 6),
                warningTextBlock.WithSameTop(this),
                warningTextBlock.WithSameBottom(this));

            // The labels sit with zero spacing and are aligned by baseline, so differing fonts
            // still share one text line.
            this.AddConstraints(
                nointernetconnectionTextBlock.ToRightOf(warningTextBlock, 0),
                nointernetconnectionTextBlock.WithSameBaseline(warningTextBlock));
        }
    }
}
