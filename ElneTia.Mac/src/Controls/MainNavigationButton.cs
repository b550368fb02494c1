/*
 * Navigation entry of 210×60, drawn as a black rectangle with its title in the BebasNeueBold font
 * at size 24. The title is white normally and brand red when hovered, pressed or selected.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.Controls
{
    public class MainNavigationButton : Base.Button
    {
        public MainNavigationButton() 
            : base(false, false)
        {
            SetPainter(r => Draw(r, Colors.White), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.BrandRed), ControlState.MouseOver);
            SetPainter(r => Draw(r, Colors.BrandRed), ControlState.Pressed);
            SetPainter(r => Draw(r, Colors.BrandRed), ControlState.Selected);
        }

        public override CGSize IntrinsicContentSize => new CGSize(210, 60f);

        void Draw(CGRect bounds, NSColor foregroundColor)
        {
            var context = UIGraphics.GetCurrentContext();

            Colors.Black.SetFill();
            UIBezierPath.FromRect(bounds).Fill();

           var attributes = new UIStringAttributes
            {
                Font = NSFont.FromFontName("BebasNeueBold", 24),
                ForegroundColor = foregroundColor,
                ParagraphStyle = new NSMutableParagraphStyle
                {
                    Alignment = UITextAlignment.Left,
                    LineBreakMode = NSLineBreakMode.ByWordWrapping
                }
            };

            var attributedText = new NSAttributedString(Title ?? string.Empty, attributes);
            // Text starts 30 points from the left edge and spans the full height, so a 210-wide
            // button gives a 180-wide text rect.
            var textRect = new CGRect(30, 0, bounds.Width - 30, bounds.Height);
            // Height of the title wrapped to the text width with unbounded height, used for
            // vertical centring: in 60-point bounds, a 29-point title starts 15.5 points from
            // MinY.
            var titleHeight = attributedText.BoundingRectWithSize(new CGSize(textRect.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin).Height;

            context.SaveState();
            // Clipping stops a title that wraps to more lines than fit from drawing outside the
            // text rect.
            context.ClipToRect(textRect);
            attributedText.DrawString(new CGRect(textRect.GetMinX(), textRect.GetMinY() + (textRect.Height - titleHeight)/2, textRect.Width, titleHeight));
            context.RestoreState();
        }
    }
}
