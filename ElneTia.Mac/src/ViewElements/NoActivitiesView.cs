/*
 * Lays out the body of an empty calendar day as a horizontal stack. The dashed add-activity button
 * is always present, and the start-workout and start-plan action buttons are inserted or removed
 * through two boolean properties. With both shown, the order is workout, then plan, then
 * add-activity. Each inserted action button has a fixed width of 145 and matches the stack's
 * height, while the add-activity button is pinned to the stack's right edge.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class NoActivitiesView : CalendarDateRowView
    {
        private readonly NSStackView _stack = new NSStackView
        {
            Alignment = NSLayoutAttribute.Top,
            Orientation = NSUserInterfaceLayoutOrientation.Horizontal,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public CalendarDayEmptyButton AddActivityButton { get; } = new CalendarDayEmptyButton
        {
            Title = "No planned workouts or races",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public CalendarActionButton StartPlanButton { get; } = new CalendarActionButton(
            (r, c) => { Icons.DrawCalendar(r, c, true); })
        {
            Title = "Start Training Plan",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public CalendarActionButton StartWorkoutButton { get; } = new CalendarActionButton(
            (r, c) => { Icons.DrawIndoorCycling(r, c, true, true); })
        {
            Title = "Start Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NoActivitiesView()
        {
            // Pinning the add-activity button to the stack's right edge with no gap, at full stack
            // height, lets it take whatever width the action buttons leave.
            _stack.AddView(AddActivityButton, NSStackViewGravity.Leading);
            _stack.AddConstraints(
                AddActivityButton.AtRightOf(_stack, 0)
            );
            _stack.AddConstraints(
                AddActivityButton.WithSameHeight(_stack)
            );

            Content = _stack;
        }

        /// <summary>
        /// The getter reports whether the button is currently in the stack. Setting the value it
        /// already has changes nothing apart from requesting a redraw.
        /// </summary>
        public bool ShowStartPlanButton
        {
            get => _stack.Views.Contains(StartPlanButton);
            set
            {
                if (!value)
                {
                    if (_stack.Views.Contains(StartPlanButton))
                    {
                        _stack.RemoveView(StartPlanButton);
                    }
                }
                else if (!_stack.Views.Contains(StartPlanButton))
                {
                    // The plan button goes after the workout button when that one is present
                    // (index 1); otherwise it goes first (index 0).
                    var index = _stack.Views.Contains(StartWorkoutButton) ? 1 : 0;
                    _stack.InsertView(StartPlanButton, (nuint)index, NSStackViewGravity.Leading);
                    _stack.AddConstraints(
                        StartPlanButton.Width().EqualTo(145)
                    );
                    _stack.AddConstraints(
                        StartPlanButton.WithSameHeight(_stack)
                    );
                }

                // A redraw is requested on every set, including a set that does not change the
                // stack.
                NeedsDisplay = true;
            }
        }

        public bool ShowStartWorkoutButton
        {
            get => _stack.Views.Contains(StartWorkoutButton);
            set
            {
                if (!value)
                {
                    if (_stack.Views.Contains(StartWorkoutButton))
                    {
                        _stack.RemoveView(StartWorkoutButton);
                    }
                }
                else if (!_stack.Views.Contains(StartWorkoutButton))
                {
                    // The workout button is always inserted at index 0, which keeps it ahead of
                    // the plan button whichever of the two is shown first.
                    _stack.InsertView(StartWorkoutButton, 0, NSStackViewGravity.Leading);
                    _stack.AddConstraints(
                        StartWorkoutButton.Width().EqualTo(145)
                    );
                    _stack.AddConstraints(
                        StartWorkoutButton.WithSameHeight(_stack)
                    );
                }

                NeedsDisplay = true;
            }
        }
    }
}
