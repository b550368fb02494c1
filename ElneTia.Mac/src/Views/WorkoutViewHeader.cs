/*
 * Builds the workout header row: a title, a favourite button 15 points to its right and a
 * scheduled-date badge 20 points further on, all centred vertically on the title. A 1-point line
 * is painted across the width at y = height − 1. Setting NextScheduledDate passes the date to the
 * badge only when the value actually changes.
 */
using System;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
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
                // Drawing at r.Height - 1 keeps the whole 1-point line inside the painted
                // rectangle.
                Shapes.DrawHorizontalLine(new CoreGraphics.CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1f);
            };

            Title = new TextBlock
            {
                FontFamily = "BebasNeueBold",
                FontSize = 48,
                LineBreakMode = NSLineBreakMode.TruncatingTail,
                TextColor = Colors.Charcoal,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // A long name gives way first, so the star and the date badge keep their width.
            Title.SetContentCompressionResistancePriority(249, NSLayoutConstraintOrientation.Horizontal);
            FavoriteButton = new FavoriteButton { TranslatesAutoresizingMaskIntoConstraints = false };
            // Hidden to match the null NextScheduledDate it starts with; Refresh runs only on a
            // change.
            ScheduledDateView = new ScheduledDateView { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(Title);
            AddSubview(FavoriteButton);
            AddSubview(ScheduledDateView);

            // The title has no right constraint; the ≤ relation on the badge's right edge is the
            // only limit on the row's width, and with the title's low resistance a long name is
            // cut off with a tail ellipsis.
            AddConstraints(
                Title.WithSameLeft(this),
                Title.WithSameCenterY(this),
                FavoriteButton.ToRightOf(Title, 15),
                FavoriteButton.WithSameCenterY(Title),
                ScheduledDateView.ToRightOf(FavoriteButton, 20),
                ScheduledDateView.WithSameCenterY(Title),
                ScheduledDateView.Right().LessThanOrEqualTo().RightOf(this));
        }

        private void Refresh()
        {
            // The current value is passed even when it is null.
            ScheduledDateView.Refresh(_nextScheduledDate);
        }

        public DateTime? NextScheduledDate
        {
            get => _nextScheduledDate;
            set
            {
                // Nullable comparison: null to null, or the same date again, skips Refresh.
                if (_nextScheduledDate != value)
                {
                    _nextScheduledDate = value;
                    Refresh();
                }
            }
        }
    }
}
