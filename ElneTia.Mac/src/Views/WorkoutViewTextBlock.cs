/*
 * Shows a titled text section, used for workout descriptions and goals: a bold title above grey
 * body text, with an optional divider drawn by its painter. Callers reach the body text through
 * Content.
 */
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class WorkoutViewTextBlock : PaintedView
    {
        private bool _drawsBorder;

        public TextBlock Content { get; }

        /// <summary>
        /// The title sits above the content text, both 20 points in from the edges.
        /// </summary>
        public WorkoutViewTextBlock(string title)
        {
            SetPainter(DrawBorder);

            var titleBlock = new TextBlock
            {
                StringValue = title,
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 16,
                TextColor = Colors.Charcoal,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            Content = new TextBlock
            {
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            AddSubview(titleBlock);
            AddSubview(Content);

            // The height follows the content: 20 points above the title, 10 between title and
            // text, and 20 below the text. Both are inset 20 points at the sides.
            AddConstraints(
                titleBlock.AtTopOf(this, 20),
                titleBlock.AtLeftOf(this, 20),
                titleBlock.AtRightOf(this, 20),
                Content.Below(titleBlock, 10),
                Content.AtLeftOf(this, 20),
                Content.AtRightOf(this, 20),
                Content.AtBottomOf(this, 20));
        }

        public bool DrawsBorder
        {
            get => _drawsBorder;
            set
            {
                // Redraws only when the value actually changes.
                if (_drawsBorder != value)
                {
                    _drawsBorder = value;
                    NeedsDisplay = true;
                }
            }
        }

        void DrawBorder(CGRect bounds)
        {
            // The 1-point line spans the full width at the row Height − 1. WorkoutViewContent
            // turns it on for the description when goals follow.
            if (DrawsBorder)
                Shapes.DrawHorizontalLine(new CGPoint(0, bounds.Height - 1), Colors.GreyLighter, bounds.Width, 1);
        }
    }
}
