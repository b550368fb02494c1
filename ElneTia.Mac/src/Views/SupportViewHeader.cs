/*
 * Support screen header: a bold Support title on the left and a logo button on the right, with a
 * 1-point GreyLighter line painted across the view's full width.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SupportViewHeader : PaintedView
    {
        /// <summary>
        /// The painter draws the line at y = height - 1, spanning the full width.
        /// </summary>
        public SupportViewHeader() : base(r => {
            Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1);
        })
        {
            Title = new TextBlock {
                Alignment = NSTextAlignment.Left,
                StringValue = "Support",
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 24,
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(Title);

            Logo = new LogoButton {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(Logo);

            // The title's top follows the logo's top with a 5-point offset, so moving the logo
            // moves the title too.
            this.AddConstraints(
                Logo.AtRightOf(this, 30),
                Logo.AtTopOf(this, 28),
                Title.AtLeftOf(this, 60),
                Title.WithSameTop(Logo, 5)
            );
        }

        public TextBlock Title { get; }
        public NSButton Logo { get; }

        /// <summary>
        /// Paints the logo badge at 0.3 scale, with a painter registered only for the normal state.
        /// </summary>
        class LogoButton : Button
        {
            public LogoButton() : base(false, false)
            {
                SetPainter(r => {
                    Icons.DrawElneTiaLogoBadge(0.3f);
                }, ControlState.Normal);
            }
        }
    }
}
