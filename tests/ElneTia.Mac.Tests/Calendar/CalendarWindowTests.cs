using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// The calendar tab in the program's window (ShellHost) after alex's sign-in and the refresh button's
    /// sync: its rows as the list realises them, and the panels a row selection opens.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class CalendarWindowTests
    {
        private readonly ShellHost _host = ShellHost.Instance;
        private readonly MacOsCalendarViewModel _calendar;
        private readonly NSTableView _list;

        public CalendarWindowTests()
        {
            _host.SignInForRides();
            ((NSButton) _host.Find("Calendar")).PerformClick(null);
            _calendar = (MacOsCalendarViewModel) _host.Get<CalendarViewModel>();
            RunUntil(((ReactiveCommand<Unit, Unit>) _calendar.RefreshCommand).Execute().ToTask());
            _list = ((CalendarViewController) _host.Main.TabRegion.GetController(_calendar)).View.ListView.List;
        }

        /// <summary>
        /// Lets the main loop run until the task is done: the program's work hands some steps to the main thread.
        /// </summary>
        private static void RunUntil(Task task)
        {
            var end = DateTime.UtcNow.AddSeconds(30);
            while (!task.IsCompleted && DateTime.UtcNow < end)
                ShellHost.Run(0.05);
            task.GetAwaiter().GetResult();
        }

        private int IndexOf(Func<object, bool> content) => _calendar.Items.ToList().FindIndex(x => content(x.Content));

        private T Row<T>(Func<object, bool> content) => (T) ((PaintableListCellView) _list.GetView(0, IndexOf(content), false)).Controller;

        private CalendarPlannedActivityListItemController Activity(string name) =>
            Row<CalendarPlannedActivityListItemController>(x => (x as CalendarPlannedActivityData)?.Name == name);

        private CalendarAnnotationListItemController Annotation(string title) => Row<CalendarAnnotationListItemController>(x => (x as Annotation)?.Title == title);

        /// <summary>
        /// Selects the row as a click does and gives the panel it opens.
        /// </summary>
        private TView Open<TView>(Func<object, bool> content)
        {
            _host.Engine.RemoveAll(RegionNames.Modal);
            _list.SelectRow(IndexOf(content), false);
            return (TView) (object) _host.Modal.GetController(_host.Engine.ItemsInRegion(RegionNames.Modal).Single()).View;
        }

        private PlannedActivityModalView OpenActivity(string name) => Open<PlannedActivityModalView>(x => (x as CalendarPlannedActivityData)?.Name == name);

        private static string[] Stats(NSView view) => RegionHost.Find<WorkoutStat>(view).Select(x => $"{x.Value} {x.Title}").ToArray();

        private static string DistanceTitle(CalendarPlannedActivityListItemController row) => RegionHost.Find<ActivitySimpleStatView>(row.Content).Last().Title;

        /// <summary>
        /// The strings the view draws, as the host's tree records them.
        /// </summary>
        private static string[] Drawn(NSView view)
        {
            DrawingRecorder.Begin();
            view.DrawRect(view.Bounds);
            return DrawingRecorder.End().ToArray();
        }

        [Fact]
        public void ThePlannedActivityPanelShowsItsDurationDistanceAndTss()
        {
            Assert.Equal(new[] { "01:00:00 DURATION", "40000 METERS", "110 TSS" }, Stats(OpenActivity("Spring Criterium")));
            Assert.Equal(new[] { "01:30:00 DURATION", "42000 METERS", "95 TSS" }, Stats(OpenActivity("Group Ride")));
        }

        [Fact]
        public void PlannedActivitiesShowTheMembersUnitsAndFollowAChangeOfThem()
        {
            Assert.Equal("METERS", DistanceTitle(Activity("Group Ride")));
            var members = _host.Get<IMemberService>();
            var member = members.CurrentMember;
            member.IsMetric = false;
            try
            {
                RunUntil(members.SaveAsync(member));
                Assert.Equal(new[] { "YARDS", "YARDS" }, new[] { "Group Ride", "Easy Run" }.Select(x => DistanceTitle(Activity(x))));
                Assert.Contains("42000 YARDS", Stats(OpenActivity("Group Ride")));
            }
            finally
            {
                member.IsMetric = true;
                RunUntil(members.SaveAsync(member));
            }
            Assert.Equal("METERS", DistanceTitle(Activity("Group Ride")));
        }

        [Fact]
        public void OnlyARaceDrawsItsPriority()
        {
            // The priority is drawn by the view laid over the whole tile, added last.
            string[] Priority(string name) => Drawn(Activity(name).Content.Subviews.Last());

            Assert.Equal(new[] { "A" }, Priority("Spring Criterium"));
            Assert.Empty(Priority("Group Ride"));
            Assert.Empty(Priority("Easy Run"));
        }

        [Fact]
        public void AnnotationRowsAndPanelsShowTheirStoredColour()
        {
            foreach (var (title, style) in new[] { ("Head cold", 2), ("New saddle", 3), ("Family trip", 6) })
            {
                // The colour tab is the row's first subview.
                Assert.Same(AnnotationColors.GetColor(style), ((ElneTia.Mac.Controls.Base.View) Annotation(title).Content.Subviews[0]).BackgroundColor);
                Assert.Same(AnnotationColors.GetColor(style), Open<AnnotationModalView>(x => (x as Annotation)?.Title == title).AnnotationColor);
            }
        }

        [Fact]
        public void ScheduledWorkoutRowsDrawTheirZonesAsTheListsDo()
        {
            var lists = _host.Get<IModelCache<WorkoutModel>>().Data.ToDictionary(x => x.Name);
            foreach (var name in new[] { "Baxter", "Eclipse", "Spencer" })
            {
                var zones = string.Join(", ", lists[name].Zones);
                Assert.NotEmpty(zones);
                Assert.Contains(zones, Drawn(Row<CalendarWorkoutListItemController>(x => (x as WorkoutModel)?.Name == name).Content));
            }
            // A past one is dimmed through the converter its binding hands over.
            Assert.Equal(0.2f, (float) Row<CalendarWorkoutListItemController>(x => (x as WorkoutModel)?.Name == "Baxter").Content.AlphaValue, 3);
        }

        [Fact]
        public void PastRideRowsShowTssAndDurationAsTheirBindingsConvertersGiveThem()
        {
            // alex's Eclipse ride: 44.8 TSS over one hour, shown as the ride's panel shows it.
            var row = Row<CalendarWorkoutRecordListItemController>(x => (x as WorkoutRecordModel)?.Name == "Eclipse").Content;
            Assert.Equal(new[] { "45", "1:00:00" }, new[] { row.Tss, row.Duration });
        }

        [Fact]
        public void PastRideRowsDrawTheirWorkoutsTargetsAndAnOutdoorRidesDistanceAndSpeedInTheMembersUnits()
        {
            // Eclipse's ride against the workout's 44 TSS, 0.66 IF and the work its targets ask at the ride's FTP (245).
            Assert.Subset(Drawn(Row<CalendarWorkoutRecordListItemController>(x => (x as WorkoutRecordModel)?.Name == "Eclipse").Content).ToHashSet(),
                new[] { "45 / 44", "0.67 / 0.66", "580 / 576" }.ToHashSet());

            // An outdoor ride the server has, an hour at 30 km/h, as the next sync brings it.
            var outdoor = new ApiServer.WorkoutRecord { MemberId = 1001, Name = "River Loop", IsOutside = true, Ftp = 250, Started = DateTime.UtcNow.AddDays(-1),
                Data = Enumerable.Range(0, 3600).Select(t => new ApiServer.RidePoint { T = t, Power = 150, Speed = 30 }).ToList() };
            lock (_host.Server.Store.Gate) _host.Server.Store.Add(outdoor);
            var member = _host.Get<IMemberService>().CurrentMember;
            try
            {
                RunUntil(((ReactiveCommand<Unit, Unit>) _calendar.RefreshCommand).Execute().ToTask());
                var row = Row<CalendarWorkoutRecordListItemController>(x => (x as WorkoutRecordModel)?.Name == "River Loop").Content;
                // The frame the row's constraints give it on macOS, wide enough for the speed.
                row.Frame = new CGRect(0, 0, 1000, 100);
                Assert.Subset(Drawn(row).ToHashSet(), new[] { "30.0 km", "30.0 kph" }.ToHashSet());
                Assert.DoesNotContain(Drawn(row), x => x.Contains(" / "));
                member.IsMetric = false;
                Assert.Subset(Drawn(row).ToHashSet(), new[] { "18.6 miles", "18.6 mph" }.ToHashSet());
            }
            finally
            {
                member.IsMetric = true;
                RunUntil(_host.Get<IWorkoutRecordModelService>().DeleteAsync(new WorkoutRecordModel { Id = outdoor.Id }));
            }
        }
    }
}
