/*
 * Draws a back-navigation button: a 20 by 20 filled square holding a left arrow, then the title
 * starting 30 points from the left. Its intrinsic width is the measured title width plus those 30
 * points, and its height is the title height. The title is measured with the same font in both
 * places, so the reported size fits the drawn text. Painters are registered only for the Normal,
 * MouseOver and Pressed states.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.Controls
{
    public class NavigateBackButton : Button
    {
        public NavigateBackButton() : base(false, false)
        {
            SetPainter(_ => Draw(ControlState.Normal), ControlState.Normal);
            SetPainter(_ => Draw(ControlState.MouseOver), ControlState.MouseOver);
            SetPainter(_ => Draw(ControlState.Pressed), ControlState.Pressed);
        }

        public override CGSize IntrinsicContentSize
        {
            get
            {
                var str = new NSAttributedString(Title ?? string.Empty, new UIStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Medium", 16),
                    ParagraphStyle = new NSMutableParagraphStyle
                    {
                        Alignment = UITextAlignment.Left,
                    }
                });

                // Measures with no width limit, so the title is laid out on one line.
                var size = str.BoundingRectWithSize(new CGSize(nfloat.MaxValue, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin).Size;
                // For example, a title measuring 60 by 19 yields a size of 90 by 19.
                return new CGSize(size.Width + 30, size.Height);
            }
        }

        public void Draw(ControlState state)
        {
            var context = UIGraphics.GetCurrentContext();

            // Text and arrow turn white only on mouse-over. A pressed button keeps the light grey
            // text but still gets the hover box colour below.
            var color = state == ControlState.MouseOver ? Colors.White : Colors.GreyLighter;

            // ARROW BACKGROUND
            var arrowFrame = new CGRect(0, 0, 20, 20);
            // The arrow box turns Grey on mouse-over or press, and is CharcoalLight otherwise.
            ViewElements.Shapes.DrawRectangle(arrowFrame.Location, arrowFrame.Size, (state == ControlState.MouseOver || state == ControlState.Pressed) ? Colors.Grey : Colors.CharcoalLight, null);

            // ARROW
            ViewElements.Icons.DrawIconArrowLeft(new CGPoint(3, 3), color, 1.15F);

            // TEXT
            var txtRect = new CGRect(30, 0, Bounds.Width - 30, Bounds.Height);

            // setting up TitleLabel.TextColor

            color.SetFill();

            // setting up TitleLabel.Text
            var title = Title ?? string.Empty;

            // setting up untitledStr atributes
            var attr = new UIStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Medium", 16),
                ForegroundColor = color
            };

            // setting up attr.paragraphStyle property
            var paraStyle = new NSMutableParagraphStyle
            {
                Alignment = UITextAlignment.Left,
                LineBreakMode = NSLineBreakMode.Clipping,
            };

            attr.ParagraphStyle = paraStyle;

            // setting up attributedStr property
            var attributedStr = new NSAttributedString(title, attr);

            // setting up textHeigth
            var boundingSize = new CGSize(txtRect.Width, nfloat.MaxValue);
            // Measures with the text area's width, which is the bounds width minus the 30-point
            // arrow column.
            var txtHeight = attributedStr.BoundingRectWithSize(boundingSize, NSStringDrawingOptions.UsesLineFragmentOrigin).Size.Height;

            // drawing label
            context.SaveState();
            // Clipping to the text area keeps long titles from spilling outside the view.
            context.ClipToRect(txtRect);

            // setting the offset to move the text on the y axis.
            const float offset = -4;
            // Moves the text rect by −4 on the y axis, while the clip above still limits drawing
            // to the original text area.
            var txtRectPlusOffset = new CGRect(txtRect.Left, txtRect.GetMinY() + (offset), txtRect.Width, txtHeight);
            attributedStr.DrawString(txtRectPlusOffset);

            context.RestoreState();
        }
    }
}
