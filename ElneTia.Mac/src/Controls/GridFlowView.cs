/*
 * Lays subviews out in an Auto Layout grid of equal-width columns, choosing the most columns, up
 * to a cap, whose width still meets a minimum. Adding a subview, or a frame change that alters the
 * column count, drops all constraints and flags a rebuild; UpdateConstraints then chains each row
 * left to right, stacks rows downward and pins the last subview to the bottom so the grid sets its
 * own height.
 */
using System;
using AppKit;
using CoreGraphics;

using System.Linq;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.Controls
{
    public class GridFlowView : View
    {
        private readonly int _maximumColumns;
        private readonly int _miniumumColumnWidth;
        public readonly float _horizontalSpacing;
        public readonly float _verticalSpacing;

        private int _columns;

        public GridFlowView(int minColumnWidth, int maxColumns = int.MaxValue, float verticalSpacing = 0, float horizontalSpacing = 0)
        {
            _maximumColumns = maxColumns;
            _miniumumColumnWidth = minColumnWidth;
            _horizontalSpacing = horizontalSpacing;
            _verticalSpacing = verticalSpacing;
        }

        public override void AddSubview(NSView aView)
        {
            aView.TranslatesAutoresizingMaskIntoConstraints = false;

            base.AddSubview(aView);

            this.ClearConstraints();
            NeedsUpdateConstraints = true;
        }

        /// <summary>
        /// Splits the total gap width among the columns: 3 columns with spacing 10 give 20 / 3,
        /// about 6.67, taken off each column.
        /// </summary>
        private float CalculateSharedHorizontalSpacingWidth(int columns) => ((columns - 1) * _horizontalSpacing) / columns;

        private int CalculateColumns()
        {
            var columns = Math.Min(Subviews.Length, _maximumColumns);

            // Zero or one subview, or a cap of one, skips the width test entirely.
            if (columns <= 1) {
                return columns;
            }

            do
            {
                // Tries the largest count first. With width 600, minimum 180, spacing 10 and 4
                // subviews, 4 gives 142.5 and fails, while 3 gives 193.33 and is chosen.
                if ((Bounds.Width / columns) - CalculateSharedHorizontalSpacingWidth(columns) >= _miniumumColumnWidth)
                {
                    return columns;
                }
            }
            while ((--columns) > 1);

            // Reached when no count above one fits, so the grid falls back to a single column even
            // if it is narrower than the minimum.
            return columns;
        }

        public override void UpdateConstraints()
        {
            base.UpdateConstraints();

            // With no width yet, no constraints are built and the count resets to 0, so the first
            // real frame triggers a rebuild.
            if (Bounds.Width == 0)
            {
                _columns = 0;
                return;
            }

            var columns = CalculateColumns();
            var sharedHorizontalSpacing = CalculateSharedHorizontalSpacingWidth(columns);


            NSView previous = null;

            for (var i = 0; i < Subviews.Length; i++)
            {
                var subview = Subviews[i];

                // With 3 columns, subview 4 sits right of subview 3 in the same row, while subview
                // 3 starts a new row below subview 0.
                if (i % columns > 0)
                {
                    this.AddConstraints(
                        subview.WithSameTop(previous),
                        subview.ToRightOf(previous, _horizontalSpacing)
                    );
                }
                else
                {
                    if (i == 0)
                    {
                        this.AddConstraints(subview.WithSameTop(this));
                    }
                    else
                    {
                        this.AddConstraints(subview.Below(Subviews[i - columns], _verticalSpacing));
                    }

                    this.AddConstraints(subview.WithSameLeft(this));
                }

                this.AddConstraints(subview.WithRelativeWidth(this, 1 / (float)columns).Minus(sharedHorizontalSpacing));

                previous = subview;
            }

            if (previous != null)
            {
                this.AddConstraints(previous.WithSameBottom(this));
            }

            _columns = columns;
        }

        public override CGRect Frame
        {
            get => base.Frame;
            set
            {
                base.Frame = value;

                // Width changes that keep the same count are absorbed by the relative widths
                // without a rebuild.
                if (CalculateColumns() != _columns)
                {
                    this.ClearConstraints();
                    NeedsUpdateConstraints = true;
                }
            }
        }
    }
}
