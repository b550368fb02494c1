/*
 * Paints a green pill-shaped button with a caller-drawn white icon on the left and a white title
 * after it, using three shades for the normal, hover and pressed states.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class RideMinimalViewActionButton : Button
    {
        /// <summary>
        /// Icon painter called with a color and a scale factor; Draw passes white and 0.667.
        /// </summary>
        private readonly Action<NSColor, float> _drawIcon;

        public RideMinimalViewActionButton(Action<NSColor, float> drawIcon)
        {
            if (drawIcon == null) throw new ArgumentNullException(nameof(drawIcon));
            _drawIcon = drawIcon;

            SetPainter(_ => Draw(Colors.Green), ControlState.Normal);
            SetPainter(_ => Draw(Colors.GreenHover), ControlState.MouseOver);
            SetPainter(_ => Draw(Colors.GreenPressed), ControlState.Selected);

            FontFamily = "SFUIDisplay-Bold";
            FontSize = 14;
        }

        public override string Title
        {
            get { return base.Title; }
            set
            {
                AttributedTitle = new NSAttributedString(value ?? string.Empty, new UIStringAttributes
                {
                    Font = Font,
                    ForegroundColor = Colors.White
                });
            }
        }

        /// <summary>
        /// Width is the title width plus 65 points for the icon area and padding, so a 100-point
        /// title gives a 165 by 36 button.
        /// </summary>
        public override CGSize IntrinsicContentSize => new CGSize(AttributedTitle.Size.Width + 65, 36);

        private void Draw(NSColor color)
        {
            var context = UIGraphics.GetCurrentContext();

            color.SetFill();
            UIBezierPath.FromRoundedRect(Bounds, Bounds.Height / 2).Fill();

            _drawIcon(Colors.White, .667f);

            // The title is drawn in a band starting at x 47 and y 12 with height Bounds.Height
            // minus 20. At height 36 the band is 16 high. A title measuring 15 becomes 20 after
            // scaling, so it is drawn at y = 12 + (16 − 20) / 2 = 10.
            var rect = new CGRect(47, 12, Bounds.Width - 47, Bounds.Height - 20);
            var titleString = AttributedTitle;
            var titleHeight = titleString.Size.Height * 1.333f;

            context.SaveState();
            context.ClipToRect(rect);
            titleString.DrawString(new CGPoint(rect.GetMinX(), rect.GetMinY() + (rect.Height - titleHeight) / 2));
            context.RestoreState();
        }
    }
}
