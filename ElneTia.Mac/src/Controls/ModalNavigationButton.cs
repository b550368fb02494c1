/*
 * A navigation-row button that draws a 3-pt bottom border, a right-arrow icon at its right edge,
 * and its title left-aligned and vertically centred. Both constructors call Initialize, which
 * registers painters for four states. Each painter passes a border color and a foreground color,
 * which is used for the arrow and the text.
 */
using System;
using AppKit;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;
using CoreGraphics;

namespace ElneTia.Mac.Controls
{
    public class ModalNavigationButton : Button
    {
        protected void Initialize()
        {
            Font = UIFont.FromName("SFUIDisplay-Regular", 19);

            SetPainter(r => Draw(r, Colors.GreyLighter, Colors.CharcoalLight), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.Grey, Colors.CharcoalLight), ControlState.MouseOver);
            SetPainter(r => Draw(r, Colors.Grey, Colors.CharcoalLight), ControlState.Pressed);
            SetPainter(r => Draw(r, Colors.GreyLighter, Colors.GreyLight), ControlState.Disabled);
        }

        void Draw(CGRect bounds, NSColor color, NSColor foregroundColor)
        {
            Shapes.DrawBottomBorder(bounds, color, 3);


            const int size = 14;
            // A 14-pt square placed 6 pt in from the right edge and vertically centred: for bounds
            // 40 tall its top is at 13.
            Icons.DrawArrowRight(new CGRect(bounds.Right - size - 6, bounds.Top + (bounds.Height - size) / 2, size, size), foregroundColor);

            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            // The clip keeps wrapped title text inside the bounds; RestoreState removes it
            // afterwards.
            context.ClipToRect(bounds);

            var attributes = new UIStringAttributes
            {
                Font = Font,
                ForegroundColor = foregroundColor
            };

            // A null title draws as an empty string.
            var str = new NSString(Title ?? string.Empty);
            // Measuring at the full width with unlimited height includes any wrapped lines in the
            // height.
            var textExtent = str.GetBoundingRect(new CGSize(bounds.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, attributes);
            // The text is inset 5 pt from the left and centred plus 1 pt lower. For a height of 40
            // and a text height of 23, y is 9.5.
            str.DrawString(new CGRect(bounds.GetMinX() + 5, bounds.GetMinY() + (bounds.Height - textExtent.Height) / 2 + 1, bounds.Width, textExtent.Height),
                           Font, UILineBreakMode.WordWrap, UITextAlignment.Left);

            context.RestoreState();
        }

        public ModalNavigationButton() : base(false, false)
        {
            Initialize();
        }

        public ModalNavigationButton(IntPtr handle) : base(handle)
        {
            Initialize();
        }
    }
}
