/*
 * Builds the workout sub-header: a row of stat views on the left and a Load Workout button on the
 * right, with their bottoms lined up. HasPrescribedValues chooses the row. False shows Duration
 * and My Rides, and true shows Duration, TSS, IF and My Rides. Each change throws away the row's
 * stack and builds a new one, moving the same four stat views, which are created once, into it.
 */
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class WorkoutViewSubHeader : PaintedView
    {
        #region Properties
        public WorkoutStat Duration { get; }
        public WorkoutStat Tss { get; }

        public WorkoutStat If { get; }

        /// <summary>
        /// Starts false, matching the row the constructor builds.
        /// </summary>
        private bool _hasPrescribedValues;
        public bool HasPrescribedValues
        {
            get => _hasPrescribedValues;
            set
            {
                if (_hasPrescribedValues != value)
                {
                    _hasPrescribedValues = value;
                    RepopulateStackView();
                }
            }
        }

        public WorkoutStat MyRides { get; }
        public NSButton LoadButton { get; }
        #endregion

        /// <summary>
        /// The current stack and its constraints are kept so the next rebuild can take out exactly
        /// these.
        /// </summary>
        private HorizontalStackView _stack;
        private NSLayoutConstraint[] _stackConstraints;

        /// <summary>
        /// LoadButton sits at the right edge, 15 points up from the bottom; the stat row is built
        /// once here for the initial HasPrescribedValues of false.
        /// </summary>
        public WorkoutViewSubHeader()
        {
            Duration = new WorkoutStat("Duration") { TranslatesAutoresizingMaskIntoConstraints = false };
            Tss = new WorkoutStat("TSS") { TranslatesAutoresizingMaskIntoConstraints = false };
            If = new WorkoutStat("IF") { TranslatesAutoresizingMaskIntoConstraints = false };
            MyRides = new WorkoutStat("My Rides") { TranslatesAutoresizingMaskIntoConstraints = false };
            LoadButton = new DefaultButton { Title = "Load Workout", TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(LoadButton);

            AddConstraints(
                LoadButton.WithSameRight(this),
                LoadButton.AtBottomOf(this, 15));

            RepopulateStackView();
        }

        private void RepopulateStackView()
        {
            // _stack is null only on the first call, from the constructor.
            if (_stack != null)
            {
                // The stack is detached and emptied so the stat views are free to join the new
                // stack, and its constraints are removed from this view.
                _stack.RemoveFromSuperview();
                _stack.RemoveSubviews();
                RemoveConstraints(_stackConstraints);
            }

            // 50 points between stats.
            _stack = new HorizontalStackView(50)
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            if (HasPrescribedValues)
            {
                _stack.AddSubviews(Duration, Tss, If, MyRides);
            }
            else
            {
                _stack.AddSubviews(Duration, MyRides);
            }

            AddSubview(_stack);

            // Only the left edge and the bottom are pinned. The bottom matches LoadButton's, 15
            // points above this view's bottom. Both sets go into one array so a single
            // RemoveConstraints call can undo them.
            _stackConstraints = _stack.WithSameLeft(this).ToLayoutConstraints().Concat(
                _stack.WithSameBottom(LoadButton).ToLayoutConstraints()
            ).ToArray();

            AddConstraints(_stackConstraints);
        }
    }
}
