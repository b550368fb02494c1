/*
 * A tab-style button with a centered text label, a fixed intrinsic height of 40 and a width set by
 * constraints. Its normal, hover and pressed painters all go through Draw. Draw paints nothing
 * unless the button is Selected, and then fills a 2-point blue strip that ends at Bounds.Bottom
 * and spans the full width.
 */
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class WorkoutResultsTabButton : Button
    {
        readonly TextBlock _text = new TextBlock
        {
            Alignment = AppKit.NSTextAlignment.Center,
            FontSize = 13f,
            TextColor = Colors.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public WorkoutResultsTabButton () : base (false, false)
        {
            BackgroundColor = Colors.IntervalsTabBackground;

            AddSubview (_text);
            // The label keeps 6 points from each side and is centered vertically, so long titles
            // are limited by the button's width.
            AddConstraints (
                _text.AtLeftOf (this, 6f),
                _text.WithSameCenterY (this),
                _text.AtRightOf (this, 6f)
            );

            SetPainter (_ => Draw (ControlState.Normal), ControlState.Normal);
            SetPainter (_ => Draw (ControlState.MouseOver), ControlState.MouseOver);
            SetPainter (_ => Draw (ControlState.Pressed), ControlState.Pressed);
        }

        public override CGSize IntrinsicContentSize
            => new CGSize (NoIntrinsicMetric, 40f);

        public override string Title
        {
            get => _text.StringValue;
            set
            {
                // Only a changed value is written, and only a change triggers a redraw.
                if (_text.StringValue != value)
                {
                    _text.StringValue = value;
                    NeedsDisplay = true;
                }
            }
        }

        void Draw (ControlState state)
        {
            if (!Selected)
                return;

            Shapes.DrawRectangle (
                new CGRect (Bounds.Left, Bounds.Bottom - 2f, Bounds.Width, 2f),
                Colors.Blue);
        }
    }
}
