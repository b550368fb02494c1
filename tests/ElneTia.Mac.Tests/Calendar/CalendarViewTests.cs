/*
 * Checks the calendar section over alex's synced calendar: first the view model's items, then the
 * list view that the controller fills from them. The items must cover every date in order, with
 * each day's rows and the past flag as expected. The controller is then laid out in fixed frames
 * so the table realises its rows. Each row's controller type must match its content, past rows
 * must be dimmed, and the Today button must scroll today's first row back into place.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;
using ElneTia.Model.Enums;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// The calendar section over alex's synced calendar: the view model's rows and the list they fill.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class CalendarViewTests
    {
        [Fact]
        public async Task TheCalendarShowsEveryDayInOrderWithItsRowsDimsThePastAndScrollsToToday()
        {
            using var calendar = await CalendarHost.Start();
            var regions = new RegionHost();
            // These two services are registered in the region host's container, presumably for the
            // controller and rows built below.
            regions.IoC.Register(calendar.Host.Get<IMemberService>());
            regions.IoC.Register(calendar.Host.Get<ICalendarOnboardingService>());
            var today = DateTime.Today;
            var viewModel = calendar.NewCalendar();
            var items = viewModel.Items.ToList();

            // The dates come out sorted and without gaps, and they run from at least eight days
            // ago to at least ten days ahead.
            var days = items.Select(x => x.Item.Date).Distinct().ToList();
            Assert.Equal(items.Select(x => x.Item.Date).OrderBy(x => x), items.Select(x => x.Item.Date));
            Assert.Equal(Enumerable.Range(0, days.Count).Select(x => days[0].AddDays(x)), days);
            Assert.True(days.First() <= today.AddDays(-8) && days.Last() >= today.AddDays(10));

            // The contents of the rows on the day at this offset from today, in row order.
            object[] On(int offset) => items.Where(x => x.Item.Date == today.AddDays(offset)).Select(x => x.Content).ToArray();
            // Today: the scheduled workout, then the annotation; the date shows on the first row only.
            Assert.Collection(On(0),
                x => Assert.Equal("Eclipse", Assert.IsType<WorkoutModel>(x).Name),
                x => Assert.Equal("New saddle", Assert.IsType<Annotation>(x).Title));
            // Index numbers the rows within a day, starting at 0, so today's two rows are 0 and 1.
            Assert.Equal(new[] { 0, 1 }, items.Where(x => x.IsToday).Select(x => x.Index));
            // Three days ago: the workout scheduled and the ride of it.
            Assert.Collection(On(-3),
                x => Assert.Equal("Baxter", Assert.IsType<WorkoutModel>(x).Name),
                x => Assert.IsType<WorkoutRecordModel>(x));
            Assert.IsType<WorkoutRecordModel>(Assert.Single(On(-6)));
            Assert.Equal("Group Ride", Assert.IsType<CalendarPlannedActivityData>(Assert.Single(On(-1))).Name);
            var race = Assert.IsType<CalendarPlannedActivityData>(Assert.Single(On(5)));
            Assert.Equal((40000, RacePriority.A), (race.Distance.Value, race.RacePriority));
            // The row item carries the race priority of its content.
            Assert.Equal(RacePriority.A, items.Single(x => x.Content == race).RacePriority);
            // The trip spans four days; an empty day has one row without content.
            Assert.All(new[] { 7, 8, 9, 10 }, x => Assert.Contains(On(x), c => (c as Annotation)?.Title == "Family trip"));
            // An empty day gives exactly one row, with null content.
            Assert.Null(Assert.Single(On(1)));
            // IsPast means strictly before today, so today's rows are not past.
            Assert.All(items, x => Assert.Equal(x.Item.Date < today, x.IsPast));

            var controller = new CalendarViewController { ViewModel = viewModel };
            var view = controller.View;
            // Fixed frames stand in for constraints, so the table has a size to lay out and
            // realise its rows.
            view.Frame = new CGRect(0, 0, 900, 700);
            view.ListView.Frame = new CGRect(44, 0, 812, 600);
            view.ListView.List.Frame = new CGRect(0, 0, 812, 0);
            view.Layout();
            Assert.False(view.ListView.Hidden);

            var list = view.ListView.List;
            // makeIfNecessary is false, so only cell views the table has already made are
            // returned. The cast assumes each of them is a PaintableListCellView.
            var rows = Enumerable.Range(0, items.Count).Select(x => ((PaintableListCellView) list.GetView(0, x, false)).Controller).ToList();
            Assert.Equal(items.Count, rows.Count);
            for (var i = 0; i < items.Count; i++)
            {
                // Each content type maps to its row controller, and null content maps to the empty
                // row controller.
                var expected = items[i].Content switch
                {
                    WorkoutModel _ => typeof(CalendarWorkoutListItemController),
                    WorkoutRecordModel _ => typeof(CalendarWorkoutRecordListItemController),
                    Annotation _ => typeof(CalendarAnnotationListItemController),
                    CalendarPlannedActivityData _ => typeof(CalendarPlannedActivityListItemController),
                    _ => typeof(CalendarEmptyListItemController)
                };
                Assert.IsType(expected, rows[i]);
            }
            // dynamic is used because the controller types do not share a declared View.DateView;
            // each row's date view must carry its item's past flag.
            Assert.All(Enumerable.Range(0, items.Count), i => Assert.Equal(items[i].IsPast, (bool) ((dynamic) rows[i]).View.DateView.IsPast));
            var pastWorkout = (CalendarWorkoutListItemController) rows[items.FindIndex(x => x.Content is WorkoutModel && x.IsPast)];
            var todaysWorkout = (CalendarWorkoutListItemController) rows[items.FindIndex(x => x.Content is WorkoutModel && x.IsToday)];
            // A past workout row is dimmed to alpha 0.2, while today's row stays at 1.
            Assert.Equal(0.2f, (float) pastWorkout.View.Content.AlphaValue, 3);
            Assert.Equal(1f, (float) todaysWorkout.View.Content.AlphaValue, 3);

            // Today's first row sits with its bottom edge mid-list; scrolling away and "Today" bring it back.
            var clip = (NSClipView) list.Superview;
            // The rectangle of today's first row, since FindIndex returns the first match.
            var todayRow = list.RectForRow(items.FindIndex(x => x.IsToday));
            // The target is the scroll offset that puts that row's bottom edge at half the list
            // height. For example, a row bottom of 500 with the 600-high list gives 200.
            var expectedTop = todayRow.Bottom - view.ListView.Frame.Height / 2;
            // The list's own scroll, 0.2 seconds after its rows are set, is over by then.
            await Task.Delay(500);
            // Scrolled to the top first, so that the click has to move the clip view.
            clip.ScrollToPoint(new CGPoint(0, 0));
            view.TodayButton.PerformClick(null);
            Assert.Equal(expectedTop, clip.Bounds.Y);
            // Returning to the top and clicking again shows that Today lands at the same place
            // each time.
            clip.ScrollToPoint(new CGPoint(0, 0));
            Assert.Equal(0, (double) clip.Bounds.Y);
            view.TodayButton.PerformClick(null);
            Assert.Equal(expectedTop, clip.Bounds.Y);
        }
    }
}
