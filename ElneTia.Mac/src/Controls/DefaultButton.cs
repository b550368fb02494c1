/*
 * Rounded-rectangle push button whose label is a TextBlock inside a horizontal stack view rather
 * than drawn text. The constructors build the stack and then call Initialize, which sets the font,
 * the padding and one painter per control state for the current style. Each painter fills a
 * 2-point rounded rectangle and has the subviews draw over it. Title and Enabled forward to the
 * label, and setting Style re-runs Initialize and requests a redraw.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    public class DefaultButton : Base.Button
    {
        DefaultButtonStyle _style;

        /// <summary>
        /// Label shown inside _stack; the Title and Enabled setters update it only once it exists.
        /// </summary>
        protected TextBlock _textBlock;
        protected NSStackView _stack;

        public DefaultButton() : base(false, false)
        {
            CreateStack();
            Initialize();
        }

        public DefaultButton(IntPtr handle) : base(handle)
        {
            CreateStack();
            Initialize();
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                if (_textBlock != null)
                {
                    // A disabled label stays white at 30% opacity; an enabled one is fully opaque.
                    _textBlock.TextColor = Colors.White.ColorWithAlpha(Enabled ? 1 : 0.3f);
                }
            }
        }

        public DefaultButtonStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // Re-registers painters for the new style; NeedsDisplay makes the new colours
                // appear without waiting for another redraw.
                Initialize();
                NeedsDisplay = true;
            }
        }

        public override string Title
        {
            get { return base.Title; }
            set
            {
                base.Title = value;
                if (_textBlock != null)
                {
                    // The visible text lives in the text block, so it has to follow each title
                    // change.
                    _textBlock.StringValue = value;
                }
            }
        }

        /// <summary>
        /// Called from both constructors and from the Style setter; a style value with no case
        /// below registers no painters.
        /// </summary>
        protected void Initialize()
        {
            Font = UIFont.FromName("SFUIDisplay-Bold", 14);
            HorizontalPadding = 19;
            VerticalPadding = 4;
            switch (_style)
            {
                case DefaultButtonStyle.Green:
                    // The lambdas read Title each time they paint. Each case sets five states, and
                    // Background reuses the Normal colour.
                    SetPainter(r => Draw(Title, r, Colors.Green), ControlState.Normal);
                    SetPainter(r => Draw(Title, r, Colors.GreenHover), ControlState.MouseOver);
                    SetPainter(r => Draw(Title, r, Colors.GreenPressed), ControlState.Pressed);
                    SetPainter(r => Draw(Title, r, Colors.Green, true), ControlState.Disabled);
                    SetPainter(r => Draw(Title, r, Colors.Green), ControlState.Background);
                    break;
                case DefaultButtonStyle.Red:
                    SetPainter(r => Draw(Title, r, Colors.BrandRed), ControlState.Normal);
                    SetPainter(r => Draw(Title, r, Colors.RedHover), ControlState.MouseOver);
                    SetPainter(r => Draw(Title, r, Colors.RedPressed), ControlState.Pressed);
                    SetPainter(r => Draw(Title, r, Colors.BrandRed, true), ControlState.Disabled);
                    SetPainter(r => Draw(Title, r, Colors.BrandRed), ControlState.Background);
                    break;
                case DefaultButtonStyle.Grey:
                    SetPainter(r => Draw(Title, r, Colors.Grey), ControlState.Normal);
                    SetPainter(r => Draw(Title, r, Colors.GreyLight), ControlState.MouseOver);
                    SetPainter(r => Draw(Title, r, Colors.GreyLight), ControlState.Pressed);
                    SetPainter(r => Draw(Title, r, Colors.Grey, true), ControlState.Disabled);
                    SetPainter(r => Draw(Title, r, Colors.Grey), ControlState.Background);
                    break;
                case DefaultButtonStyle.Blue:
                    SetPainter(r => Draw(Title, r, Colors.Blue), ControlState.Normal);
                    SetPainter(r => Draw(Title, r, Colors.BlueHover), ControlState.MouseOver);
                    SetPainter(r => Draw(Title, r, Colors.BlueHover), ControlState.Pressed);
                    SetPainter(r => Draw(Title, r, Colors.Blue, true), ControlState.Disabled);
                    SetPainter(r => Draw(Title, r, Colors.Blue), ControlState.Background);
                    break;
                case DefaultButtonStyle.CharcoalLight:
                    SetPainter(r => Draw(Title, r, Colors.CharcoalLight), ControlState.Normal);
                    SetPainter(r => Draw(Title, r, Colors.GreyMedium), ControlState.MouseOver);
                    SetPainter(r => Draw(Title, r, Colors.GreyMedium), ControlState.Pressed);
                    // For this style the Disabled fill is grey rather than charcoal.
                    SetPainter(r => Draw(Title, r, Colors.Grey, true), ControlState.Disabled);
                    SetPainter(r => Draw(Title, r, Colors.CharcoalLight), ControlState.Background);
                    break;
            }
        }

        /// <summary>
        /// Fills frame with the colour as a rounded rectangle of radius 2, then asks each subview
        /// to draw into the same rect so the stacked label appears over the fill.
        /// </summary>
        void Draw(string title, CGRect frame, NSColor color, bool isDisabled = false)
        {

           var context = UIGraphics.GetCurrentContext();
            color.SetFill();
            PaintCode.Base.UIBezierPath.FromRoundedRect(frame, 2).Fill();
            foreach(var subview in Subviews)
            {
                subview.DrawRect(frame);
            }
        }

        /// <summary>
        /// Pins the stack to the top and bottom of the button, centres it horizontally and caps its
        /// width at the button width minus 8. For example, a 100-point button allows a stack of at
        /// most 92 points, leaving at least 4 points on each side.
        /// </summary>
        void CreateStack()
        {
            _stack = new NSStackView
            {
                Orientation = NSUserInterfaceLayoutOrientation.Horizontal,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            CreateTextBlock();

            if (_textBlock != null)
            {
                _stack.AddView(_textBlock, NSStackViewGravity.Leading);
                // Centres the label vertically within the stack.
                _stack.AddConstraints(_textBlock.WithSameCenterY(_stack));
            }

            AddSubview(_stack);
            AddConstraints
            (
                _stack.AtTopOf(this),
                _stack.WithSameCenterX(this),
                _stack.Width().LessThanOrEqualTo()
                    .WidthOf(this).Minus(8),
                _stack.AtBottomOf(this)
            );
        }

        /// <summary>
        /// Bold 14-point white label, positioned by constraints rather than by an autoresizing
        /// mask.
        /// </summary>
        void CreateTextBlock()
        {
            _textBlock = new TextBlock
            {
                Font = UIFont.FromName("SFUIDisplay-Bold", 14),
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
        }
    }
}
