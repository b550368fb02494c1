using System.Linq;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Calendar;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.Tests.Records
{
    /// <summary>
    /// The modal and notification regions in a window as MainWindow sets them up, with the ride panel and
    /// the deletion card registered as Bootstrapper registers them; what the calendar's host shows goes there.
    /// </summary>
    public sealed class RecordRegions
    {
        public RecordRegions(CalendarHost calendar)
        {
            // The panel follows the program's main window, which the shell host loads.
            _ = ShellHost.Instance;
            Host = new RegionHost();
            Window = new NSWindow();
            Modal = new ModalRegion(500);
            Notification = new NotificationRegion();
            Window.ContentView.AddSubview(Modal.View);
            Window.ContentView.AddSubview(Notification.View);
            Host.Registry.Register(RegionNames.Modal, Modal);
            Host.Registry.Register(RegionNames.Notification, Notification);
            Host.Registry.Register<WorkoutRecordViewModel, WorkoutRecordViewController>(RegionNames.Modal);
            Host.Registry.Register<WorkoutRecordDeletionViewModel, NotificationWorkoutRecordDeletionViewController>(RegionNames.Notification, false, false);
            calendar.Host.Database.IoC.Register<IPresentationEngine>(Host.Engine);
        }

        public RegionHost Host { get; }

        public NSWindow Window { get; }

        public ModalRegion Modal { get; }

        public NotificationRegion Notification { get; }

        public WorkoutRecordView Panel => (WorkoutRecordView) Modal.GetController(Host.Engine.ItemsInRegion(RegionNames.Modal).Single()).View;

        /// <summary>
        /// The panel's more-options list opened, and its option of that title.
        /// </summary>
        public NSButton Option(string title)
        {
            Panel.SubHeader.MoreOptions.PerformClick(null);
            return RegionHost.Find<NSButton>(Window.ContentView).Single(x => x.Title == title);
        }
    }
}
