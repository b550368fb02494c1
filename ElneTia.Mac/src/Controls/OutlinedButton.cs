/*
 * Draws a rounded, outlined push button whose look depends on one of several colour styles.
 * Initialize sets the font and padding, then registers one drawing callback per ControlState
 * through the base Button's SetPainter. Each callback calls Draw with a border colour, a text
 * colour and a fill flag. Changing Style reruns Initialize so the callbacks match the new style,
 * then asks for a redraw.
 */
using System;

using AppKit;

using CoreGraphics;

using Foundation;

using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.Controls
{
    public class OutlinedButton : Button
    {
        /// <summary>
        /// Read by Initialize to pick the painter set, so a new value must be stored before
        /// Initialize runs, as the Style setter does.
        /// </summary>
        private OutlineButtonStyle _style;
        
        /// <summary>
        /// Both constructors run Initialize with whatever _style holds at that point, before any
        /// Style assignment.
        /// </summary>
        public OutlinedButton(bool selectable = false, bool toggleable = false) : base(selectable, toggleable)
        {
            Initialize();
        }

        public OutlinedButton(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        public OutlineButtonStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;

                // Reruns the whole setup, including font and padding, so the painters registered
                // for each state reflect the new style.
                Initialize();

                NeedsDisplay = true;
            }
        }

        /// <summary>
        /// Font and padding are set the same way for every style; only the painters differ.
        /// </summary>
        protected void Initialize()
        {
            Font = UIFont.FromName("SFUIDisplay-Bold", 14);
            HorizontalPadding = 19;
            VerticalPadding = 4;

            // Each case registers a painter for the default state and then for specific states.
            // The Disabled state always uses GreyLight for both outline and text.
            switch (_style)
            {
                // In the coloured styles (Blue, Green, Red), hover and pressed fill the shape with
                // the state colour and switch the text to White. The idle and Background states
                // draw only the outline, with text in the same colour.
                case OutlineButtonStyle.Blue:
                    SetPainter(r => Draw(r, Colors.Blue, Colors.Blue));
                    SetPainter(r => Draw(r, Colors.BlueHover, Colors.White, true), ControlState.MouseOver);
                    SetPainter(r => Draw(r, Colors.BlueActive, Colors.White, true), ControlState.Pressed);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.GreyLight), ControlState.Disabled);
                    SetPainter(r => Draw(r, Colors.Blue, Colors.Blue), ControlState.Background);
                    break;
                case OutlineButtonStyle.Green:
                    SetPainter(r => Draw(r, Colors.Green, Colors.Green));
                    SetPainter(r => Draw(r, Colors.GreenHover, Colors.White, true), ControlState.MouseOver);
                    SetPainter(r => Draw(r, Colors.GreenPressed, Colors.White, true), ControlState.Pressed);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.GreyLight), ControlState.Disabled);
                    SetPainter(r => Draw(r, Colors.Green, Colors.Green), ControlState.Background);
                    break;
                case OutlineButtonStyle.Dark:
                    SetPainter(r => Draw(r, Colors.Grey, Colors.White));
                    SetPainter(r => Draw(r, Colors.GreyLighter, Colors.White), ControlState.MouseOver);
                    SetPainter(r => Draw(r, Colors.Grey, Colors.GreyLight), ControlState.Pressed);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.GreyLight), ControlState.Disabled);
                    SetPainter(r => Draw(r, Colors.Grey, Colors.White), ControlState.Background);
                    break;
                case OutlineButtonStyle.Light:
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.Grey));
                    SetPainter(r => Draw(r, Colors.Grey, Colors.Grey), ControlState.MouseOver);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.GreyMedium), ControlState.Pressed);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.GreyLight), ControlState.Disabled);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.Grey), ControlState.Background);
                    break;
                case OutlineButtonStyle.Red:
                    SetPainter(r => Draw(r, Colors.Red, Colors.Red));
                    SetPainter(r => Draw(r, Colors.RedHover, Colors.White, true), ControlState.MouseOver);
                    SetPainter(r => Draw(r, Colors.RedPressed, Colors.White, true), ControlState.Pressed);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.GreyLight), ControlState.Disabled);
                    SetPainter(r => Draw(r, Colors.Red, Colors.Red), ControlState.Background);
                    break;
                // Sorting registers a Selected painter (filled Blue, White text) instead of a
                // Disabled one. Hover and pressed show a Blue outline with Black text.
                case OutlineButtonStyle.Sorting:
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.Grey));
                    SetPainter(r => Draw(r, Colors.Blue, Colors.Black), ControlState.MouseOver);
                    SetPainter(r => Draw(r, Colors.Blue, Colors.Black), ControlState.Pressed);
                    SetPainter(r => Draw(r, Colors.Blue, Colors.White, true), ControlState.Selected);
                    SetPainter(r => Draw(r, Colors.GreyLight, Colors.Grey), ControlState.Background);
                    break;
                // An unmatched style registers no painters at all.
                default:
                    break;
            }
        }

        /// <summary>
        /// Strokes a rounded outline around frame, optionally fills it with the same colour, then
        /// draws Title centred in fontColor. When fill is true the text is drawn over the fill,
        /// which is why the filled states use a contrasting text colour.
        /// </summary>
        private void Draw(CGRect frame, NSColor color, NSColor fontColor, bool fill = false)
        {
            var path = UIBezierPath.FromRoundedRect(frame, 2);

            color.SetStroke();

            // The 3-point stroke is centred on the path, so half of it falls outside frame. The
            // later clip only applies to the text, not to this stroke.
            path.LineWidth = 3;
            path.Stroke();

            // The fill uses the same colour as the stroke, so a filled button shows a solid shape
            // with no visible separate border.
            if (fill)
            {
                color.SetFill();

                path.Fill();
            }

            var context = UIGraphics.GetCurrentContext();
            // Saving the state here and restoring it afterwards keeps the clip from affecting
            // anything drawn after this method returns.
            context.SaveState();

            context.ClipToRect(frame);
            {
                // A null Title is drawn as empty text rather than failing.
                var attributedString = new NSAttributedString(Title ?? string.Empty, new UIStringAttributes { Font = Font, ForegroundColor = fontColor });

                // Centres the text by offsetting half the spare space on each axis. For example, a
                // frame with Left 0 and Width 100 and text 40 wide gives x = 0 + (100 - 40) / 2 =
                // 30; height is handled the same way.
                attributedString.DrawAtPoint(new CGPoint(frame.Left + (frame.Width - attributedString.Size.Width) / 2, frame.Top + (frame.Height - attributedString.Size.Height) / 2));
            }
            context.RestoreState();
        }
    }
}
