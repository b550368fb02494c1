using System;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Header with a 1-point line on the last row of its rect (y = height - 1).
    /// </summary>
    public class WorkoutViewHeader : PaintedView
    {
        #region Properties
        public TextBlock Title { get; }
        private ScheduledDateView ScheduledDateView { get; }
        public FavoriteButton FavoriteButton { get; }
        private DateTime? _nextScheduledDate;
        #endregion

        public WorkoutViewHeader()
        {
            Painter = r =>
            {
                Shapes.DrawHorizontalLine(new CoreGraphics.CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1f);
            };
        }

        private void Refresh()
        {
            ScheduledDateView.Refresh(_nextScheduledDate);
        }

        public DateTime? NextScheduledDate
        {
            get => _nextScheduledDate;
            set
            {
                // Refresh runs only when the date actually changes. Null is a valid value and is
                // passed on as is.
                if (_nextScheduledDate != value)
                {
                    _nextScheduledDate = value;
                    Refresh();
                }
            }
        }
    }
}
