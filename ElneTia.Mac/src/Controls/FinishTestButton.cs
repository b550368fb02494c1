/*
 * A pill-shaped button with a fixed "Finish Test" label. Its intrinsic size is the label size plus
 * fixed padding. Painters for Normal, MouseOver and Selected fill the rounded bounds with a state
 * color and then draw the label inside a clip rectangle.
 */
using AppKit;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using CoreGraphics;

namespace ElneTia.Mac.Controls
{
    public class FinishTestButton : Button
    {
        const int HorizontalPadding = 24;
        const int VerticalPadding = 9;

        readonly NSAttributedString @string =
            new NSAttributedString(
                "Finish Test",
                new UIStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Regular", 14),
                    ForegroundColor = Colors.GreyLighter,
                    ParagraphStyle = new NSMutableParagraphStyle { Alignment = UITextAlignment.Center }
                });

        public FinishTestButton() : base(false, false)
        {
            SetPainter(_ => Draw(Colors.CharcoalLight), ControlState.Normal);
            SetPainter(_ => Draw(Colors.Grey), ControlState.MouseOver);
            SetPainter(_ => Draw(Colors.CharcoalDark), ControlState.Selected);
        }

        public override CGSize IntrinsicContentSize
        {
            get
            {
                // The padding counts twice on each axis, so a 80x17 label gives 128x35.
                return new CGSize(@string.Size.Width + HorizontalPadding*2,
                    @string.Size.Height + VerticalPadding*2);
            }
        }

        void Draw(NSColor color)
        {
            var context = UIGraphics.GetCurrentContext();

            color.SetFill();
            // A radius of 18 rounds both ends fully when the button is about 36 pt tall.
            UIBezierPath.FromRoundedRect(Bounds, 18).Fill();

            // The clip rectangle is a third taller than the label so that descenders are not cut.
            // Since rect.Height equals height, the centring term in the DrawString call below is
            // 0, and the label is drawn at (24, 9).
            var height = @string.Size.Height * 1.333f;
            var rect = new CGRect(HorizontalPadding, VerticalPadding, @string.Size.Width, height);
            // Save and restore keep the clip from affecting later drawing in the same context.
            context.SaveState();
            context.ClipToRect(rect);
            @string.DrawString(new CGPoint(rect.GetMinX(), rect.GetMinY() + (rect.Height - height)/2));
            context.RestoreState();
        }
    }
}
