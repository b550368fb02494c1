using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Painted header that exposes its Title text block to callers.
    /// </summary>
    public class SubscriptionViewHeader : PaintedView
    {
        /// <summary>
        /// Draws a 1-point rule across the full width at y = Height - 1.
        /// </summary>
        public SubscriptionViewHeader() : base(r => {
            Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1);
        })
        {
            Title = new TextBlock {
                Alignment = NSTextAlignment.Left,
                StringValue = "Subscription",
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 24,
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(Title);

            // The owner fixes the header's height, so the title is only placed, 30 points in from
            // the top and 20 from the left, in line with the content below.
            this.AddConstraints(
                Title.AtLeftOf(this, 20),
                Title.AtTopOf(this, 30)
            );
        }

        public TextBlock Title { get; }
    }
}
