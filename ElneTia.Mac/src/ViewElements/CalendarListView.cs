/*
 * Shows the calendar as a scrolling, charcoal-backed list in which each row is a calendar item
 * model. The nested factory inspects the runtime type of each item's Content to choose a row
 * controller and a row height, and anything unrecognised, including a null Content, falls back to
 * the empty-day controller. Scroll events are throttled and then trigger the hover-disabling
 * manager on the window's content view.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class CalendarListView : ScrollView
    {
        public CalendarListView() : base(false)
        {
            BackgroundColor = Colors.Charcoal;

            // A dark custom scroller replaces the default one, with its slot inset from the top
            // and bottom edges.
            VerticalScroller = new ScrollBarDark
            {
                SlotInsets = new NSEdgeInsets(1, 3, 20, 3)
            };

            // The 140-pt RowHeight is only a default; per-item heights come from the factory's
            // GetRowHeight.
            DocumentView = List = new PaintableListView(new ItemControllerFactory())
            {
                BackgroundColor = Colors.Charcoal,
                RowHeight = 140,
                SelectionHighlightStyle = NSTableViewSelectionHighlightStyle.None
            };

            // Throttle forwards a scroll event only after 100 ms without another one, on the
            // main-thread scheduler. Window can be null when the view is not in a window, in which
            // case null is passed on.
            Scrolled.Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
                .Subscribe(_ => { AppDelegate.Accessor.Get<IDisableHoverManager>().Execute(Window?.ContentView); });
        }

        public PaintableListView List { get; }

        private class ItemControllerFactory : IListItemControllerFactory
        {
            public ItemControllerFactory()
            {
            }

            /// <summary>
            /// Created once per factory instance, so cell identifiers from this list cannot match
            /// those of another list.
            /// </summary>
            private readonly string _cellId = Guid.NewGuid().ToString();

            /// <summary>
            /// The identifier combines the factory id with the Content type name, so cells are
            /// reused only between items of the same content type; a null Content gives
            /// "&lt;id&gt;-", which is shared by every empty day.
            /// </summary>
            public string GetIdentifier(object item)
            {
                // The cast throws InvalidCastException for any item that is not a
                // MacOsCalendarItemModel.
                var workoutModel = (MacOsCalendarItemModel)item;
                return $"{_cellId}-{workoutModel.Content?.GetType().Name}";
            }

            /// <summary>
            /// The checks run in order and the first match wins; each controller gets its view
            /// model from AppDelegate.Accessor.
            /// </summary>
            public IListItemController Create(object item)
            {
                var workoutModel = (MacOsCalendarItemModel)item;
                if (workoutModel.Content is WorkoutRecordModel)
                {
                    return new CalendarWorkoutRecordListItemController(
                        AppDelegate.Accessor.Get<MacOsCalendarItemViewModel<WorkoutRecordItemViewModel>>());
                }

                if (workoutModel.Content is WorkoutModel)
                {
                    return new CalendarWorkoutListItemController(
                        AppDelegate.Accessor.Get<MacOsCalendarItemViewModel<WorkoutItemViewModel>>());
                }

                if (workoutModel.Content is Annotation)
                {
                    return new CalendarAnnotationListItemController(
                        AppDelegate.Accessor.Get<MacOsCalendarItemViewModel<AnnotationItemViewModel>>());
                }

                if (workoutModel.Content is CalendarPlannedActivityData)
                {
                    return new CalendarPlannedActivityListItemController(
                        AppDelegate.Accessor.Get<MacOsCalendarItemViewModel<PlannedActivityItemViewModel>>());
                }

                return new CalendarEmptyListItemController(
                    AppDelegate.Accessor.Get<MacOsCalendarItemViewModel<DayCalendarItemViewModel>>());
            }

            /// <summary>
            /// The branches mirror those in Create. An empty day is 108 pt when it is today and 66
            /// pt otherwise; planned activities use GenericActivityItemView.StandardHeight.
            /// </summary>
            public float GetRowHeight(object item)
            {
                var detail = (MacOsCalendarItemModel)item;

                if (detail.Content is WorkoutRecordModel)
                {
                    return 140f;
                }

                if (detail.Content is WorkoutModel)
                {
                    return 140f;
                }

                if (detail.Content is Annotation)
                {
                    return 66f;
                }

                if (detail.Content is CalendarPlannedActivityData)
                {
                    return GenericActivityItemView.StandardHeight;
                }

                return detail.IsToday ? 108 : 66;
            }
        }
    }
}
