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
        /// Marks the view for redraw only when the value actually changes.
        /// </summary>
        public bool DrawsBorder
        {
            get => _drawsBorder;
            set
            {
                if (_drawsBorder != value)
                {
                    _drawsBorder = value;
                    NeedsDisplay = true;
                }
            }
        }

        /// <summary>
        /// Draws a 1-point line across the full width at y = Height - 1, only when DrawsBorder is
        /// set.
        /// </summary>
        void DrawBorder(CGRect bounds)
        {
            if (DrawsBorder)
                Shapes.DrawHorizontalLine(new CGPoint(0, bounds.Height - 1), Colors.GreyLighter, bounds.Width, 1);
        }
    }
}
