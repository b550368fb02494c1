/*
 * Draws a calendar action button as a filled rectangle with a circular icon outline, an optional
 * caller-supplied glyph inside the circle, and a centered title below it. Initialize registers one
 * painter per control state, and each painter only chooses the background and foreground colours
 * passed to Draw. The delegate constructor stores the glyph before Initialize runs. The handle
 * constructor leaves _drawIcon null, so those buttons draw only the empty oval.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class CalendarActionButton : Button
    {
        /// <summary>
        /// Caller-supplied glyph painter, given the inner icon rect and the current foreground
        /// colour; it is null for buttons built from a native handle.
        /// </summary>
        private readonly Action<CGRect, NSColor> _drawIcon;

        public CalendarActionButton(Action<CGRect, NSColor> drawIcon) : base(false, false)
        {
            _drawIcon = drawIcon;
            Initialize();
        }

        public CalendarActionButton(nint handle) : base(handle)
        {
            Initialize();
        }

        public override CGSize IntrinsicContentSize => base.IntrinsicContentSize.Adjust(37, 8);

        protected void Initialize()
        {
            Font = UIFont.FromName("SFUIDisplay-Bold", 12);

            // Hover and pressed share one colour pair; disabled keeps the normal background and
            // only dims the foreground to GreyLight.
            SetPainter(r => { Draw(r, Colors.GridItemBackground, Colors.White); }, ControlState.Normal);
            SetPainter(r => { Draw(r, Colors.GridItemBackgroundHover, Colors.White); }, ControlState.MouseOver);
            SetPainter(r => { Draw(r, Colors.GridItemBackgroundHover, Colors.White); }, ControlState.Pressed);
            SetPainter(r => { Draw(r, Colors.GridItemBackground, Colors.GreyLight); }, ControlState.Disabled);
            SetPainter(r => { Draw(r, Colors.GridItemBackground, Colors.White); }, ControlState.Background);
        }

        private void Draw(CGRect frame, NSColor color, NSColor foregroundColor)
        {
            color.SetFill();
            UIBezierPath.FromRect(frame).Fill();

            // The icon is a square of side width/3, placed one third across and one third down,
            // and sized from the width alone so it stays square; a 145x100 frame gives a 48.3-pt
            // square at (48.3, 33.3).
            var iconRect = new CGRect(frame.Width / 3, 3 * frame.Height / 9, frame.Width / 3, frame.Width / 3);
            Shapes.DrawIconOvalOpen(iconRect, foregroundColor);
            // The glyph is drawn inside the oval, in the icon rect shrunk through Inset by a
            // quarter of its width.
            _drawIcon?.Invoke(iconRect.Inset(iconRect.Width / 4), foregroundColor);

            var context = UIGraphics.GetCurrentContext();
            // Saving and clipping keeps the title from painting outside the button; RestoreState
            // at the end undoes the clip.
            context.SaveState();
            context.ClipToRect(frame);

            var attributes = new UIStringAttributes
            {
                Font = Font,
                ForegroundColor = foregroundColor,
                ParagraphStyle = new NSMutableParagraphStyle
                {
                    Alignment = UITextAlignment.Center
                }
            };

            // Only the height of this measurement is used: the text is wrapped to the frame width
            // with unlimited height, so a title that wraps gets a taller text box. A null Title is
            // measured and drawn as empty.
            var drawRect = new NSString(Title ?? "").GetBoundingRect(new CGSize(frame.Width, nfloat.MaxValue),
                NSStringDrawingOptions.UsesLineFragmentOrigin, attributes);

            // The title box starts at height/7 + 1 from the top, for example 15.3 pt in a
            // 100-pt-tall frame, and spans the full frame width.
            new NSString(Title ?? "").DrawString(
                new CGRect(
                    frame.Left,
                    frame.Height / 7 + 1,
                    frame.Width,
                    drawRect.Height
                ),
                Font,
                UILineBreakMode.WordWrap,
                UITextAlignment.Center,
                NSTextBlockVerticalAlignment.Top);

            context.RestoreState();
        }
    }
}
