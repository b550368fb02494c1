/*
 * Secondary navigation row that fills its bounds, draws a white 12-point title 50 points from the
 * left, lets subclasses draw an icon and strokes a one-point charcoal line near the top. The fill
 * is black normally and a blue overlay on hover or press. Subclasses only override DrawIcon. The
 * draw order puts the icon over the fill and the text, with the line last.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    public class SecondaryNavigationButton : Base.Button
    {
        public SecondaryNavigationButton() : base(false, false)
        {
            InitializePainters();
        }

        public SecondaryNavigationButton(IntPtr handle) : base(handle)
        {
            InitializePainters();
        }

        protected void InitializePainters()
        {
            SetPainter(r => Draw(r, Colors.Black), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.BlueOverlay), ControlState.MouseOver);
            SetPainter(r => Draw(r, Colors.BlueOverlay), ControlState.Pressed);
        }

        void Draw(CGRect bounds, NSColor color)
        {
            string title = Title ?? string.Empty;
            var context = UIGraphics.GetCurrentContext();

            {
                color.SetFill();
                UIBezierPath.FromRect(bounds).Fill();
            }


            
            {

                Colors.White.SetFill();

                var textRect = new CGRect(50, 0, bounds.Width - 50, bounds.Height);
                NSString myText = new NSString(title ?? string.Empty);
                var size = new CGSize(textRect.Width, nfloat.MaxValue);
                // Measures with the same font the drawing call uses, so the vertical centring is
                // based on the drawn height.
                nfloat titleHeight = myText.GetBoundingRect(size, NSStringDrawingOptions.UsesLineFragmentOrigin, new UIStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Regular", 12),
                    ForegroundColor = Colors.White,
                    ParagraphStyle = new NSMutableParagraphStyle
                    {
                        Alignment = UITextAlignment.Left
                    }
                }).Height;

                context.SaveState();
                context.ClipToRect(textRect);
                // Centres the text vertically in the full-height text rect: height 44 and text
                // height 15 place it 14.5 points from the rect's MinY.
                new NSString(title ?? "").DrawString(new CGRect(textRect.GetMinX(), textRect.GetMinY() + (textRect.Height - titleHeight) / 2, textRect.Width, titleHeight),
                        UIFont.FromName("SFUIDisplay-Regular", 12), UILineBreakMode.WordWrap, UITextAlignment.Left);
                context.RestoreState();
            }

            {
                // The icon origin is fixed at (22, 16); the base implementation of DrawIcon draws
                // nothing.
                DrawIcon(new CGPoint(22, 16));
            }

          
            {

                var drawPath = new UIBezierPath();
                // The separator is fixed at 210 points wide at y = 1, whatever the bounds width
                // is.
                drawPath.MoveTo(new CGPoint(0, 1));
                drawPath.AddLineTo(new CGPoint(210, 1));
                Colors.Charcoal.SetStroke();
                drawPath.LineWidth = 1;
                drawPath.Stroke();

            }
        }

        protected virtual void DrawIcon(CGPoint location) { }
    }
}
