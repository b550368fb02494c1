/*
 * Rounded button that shows an attributed "+ N min" title centred over a grey fill, whose shade
 * changes on hover and press. Setting DurationInMinutes rebuilds the title and requests layout,
 * and the painters draw whatever AttributedTitle holds.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls
{
    public class ExtendIntervalButton : Base.Button
    {
        int _durationInMinutes;

        public ExtendIntervalButton() : base(false, false)
        {
            Font = PaintCode.Base.UIFont.FromName("SFUIDisplay-Bold", 14);
            HorizontalPadding = 19;
            VerticalPadding = 4;

            SetPainter(r => Draw(r, Colors.GreyLighter), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.GreyMedium), ControlState.MouseOver);
            SetPainter(r => Draw(r, Colors.CharcoalLight), ControlState.Pressed);
        }

        /// <summary>
        /// The handle constructor sets no font and no painters.
        /// </summary>
        public ExtendIntervalButton(IntPtr handle) : base(handle)
        {
        }

        public int DurationInMinutes
        {
            get { return _durationInMinutes; }
            set
            {
                _durationInMinutes = value;

                // The "+" is blue and the rest is black, both in the Font current at this moment,
                // so a font set later only takes effect once the duration is set again. For 15 the
                // title reads "+ 15 min".
                var attributedString = new NSMutableAttributedString();
                attributedString.Append(new NSAttributedString("+", new NSStringAttributes { Font = Font, ForegroundColor = Colors.Blue }));
                attributedString.Append(new NSAttributedString($" {value} min", new NSStringAttributes { Font = Font, ForegroundColor = Colors.Black }));
                AttributedTitle = attributedString;
                NeedsLayout = true;
            }
        }

        void Draw(CGRect frame, NSColor color)
        {
            color.SetFill();
            PaintCode.Base.UIBezierPath.FromRoundedRect(frame, 2).Fill();
            var attributedString = AttributedTitle ??
                                   new NSAttributedString(string.Empty, new NSStringAttributes { Font = Font });

            // Centres the text: a 100-wide frame at Left 0 with a 60-wide title gives x = 20. The
            // y value is floored to a whole point.
            nfloat x = frame.Left + (frame.Size.Width - attributedString.Size.Width) / 2;
            double y = System.Math.Floor(frame.Top + (frame.Size.Height - attributedString.Size.Height) / 2);

            attributedString.DrawAtPoint(new CGPoint(x, y));
        }
    }
}
