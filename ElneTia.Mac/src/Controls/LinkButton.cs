/*
 * Text-only button that draws its title left-aligned in a colour chosen per state, with no
 * background fill. The three colour properties are read each time a painter runs, so changing one
 * affects the next redraw.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    public class LinkButton : Base.Button
    {
        public NSColor DefaultColor { get; set; } = Colors.GreyLight;
        public NSColor HoverColor { get; set; } = Colors.GreyLighter;
        public NSColor PressedColor { get; set; } = Colors.GreyMedium;

        public LinkButton() : base(false, false)
        {
            Initialize();
        }

        public LinkButton(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Sized to the attributed title with no extra margin.
        /// </summary>
        public override CGSize IntrinsicContentSize => AttributedTitle.Size;

        protected void Initialize()
        {
            FontFamily = "SFUIDisplay-Bold";
            FontSize = 14;
            SetPainter(r => Draw(r, DefaultColor), Common.ControlState.Normal);
            SetPainter(r => Draw(r, HoverColor), Common.ControlState.MouseOver);
            SetPainter(r => Draw(r, PressedColor), Common.ControlState.Pressed);
        }

        void Draw(CGRect bounds, NSColor color)
        {
            var context = UIGraphics.GetCurrentContext();
            var attributes = new UIStringAttributes
            {
                Font = this.Font,
                ForegroundColor = color,
                ParagraphStyle = new NSMutableParagraphStyle
                {
                    Alignment = UITextAlignment.Left
                }
            };

            // Measures the title wrapped to the bounds width to get its height; a null title is
            // treated as empty.
            var boundingBox = new NSString(Title ?? "")
                .GetBoundingRect(bounds.Size, NSStringDrawingOptions.UsesLineFragmentOrigin, attributes);
            context.SaveState();
            context.ClipToRect(bounds);
            // Centres the text vertically with a 1-point offset: bounds height 30 and text height
            // 17 give 6.5 + 1 = 7.5 points from MinY. The clip keeps any overflow inside the
            // bounds.
            new NSString(Title ?? "").DrawString(new CGRect(bounds.GetMinX(), bounds.GetMinY() + ((bounds.Height - boundingBox.Height) / 2) + 1,
                    bounds.Width, boundingBox.Height), attributes);
            context.RestoreState();
        }
    }
}
