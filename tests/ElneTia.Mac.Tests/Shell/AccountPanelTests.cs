/*
 * Drives the Account (profile) and past-ride panels of the shared ShellHost window by sending
 * mouse events to their buttons and spinning the main loop after each. Panels are the items of the
 * modal region, and Panel reads the view of the last one shown. One test closes the profile panel
 * with Cancel and with Save, then deletes a ride through its panel and confirmation card. The
 * other checks a metric member's weight on screen and in the server's store after saving.
 */
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using ElneTia;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Records;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using ReactiveUI;
using System.Reactive.Concurrency;
using Xunit;

namespace ElneTia.Mac.Tests.Shell
{
    /// <summary>
    /// The Account and past-ride panels in the program's window (ShellHost), opened and closed
    /// from their own buttons, with the main loop run after each as the program runs it.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class AccountPanelTests
    {
        private readonly ShellHost _host = ShellHost.Instance;

        private object[] Panels => _host.Engine.ItemsInRegion(RegionNames.Modal);

        /// <summary>
        /// The cast through object lets the generic return any view type; a wrong TView throws
        /// InvalidCastException.
        /// </summary>
        private TView Panel<TView>() => (TView)(object)_host.Modal.GetController(Panels.Last()).View;

        /// <summary>
        /// alex signed in and paid, as the shell's server may have been restarted from its seed.
        /// </summary>
        private void SignIn()
        {
            _host.SignInForRides();
            _host.Server.Billing.SetPaid("alex", true);
        }

        private static void Click(NSButton button)
        {
            button.MouseDown(new NSEvent());
            button.MouseUp(new NSEvent());
            // 0.05 s of main loop lets the click's work run before the next step.
            ShellHost.Run(0.05);
        }

        [Fact]
        public async Task Closing_buttons_end_where_their_jobs_say()
        {
            SignIn();
            var menu = _host.Main.View.NavMenu;
            foreach (var close in new System.Func<ProfileView, NSButton>[] { x => x.Footer.CancelButton, x => x.Footer.SaveButton })
            {
                Click(menu.ProfileButton);
                Click(close(Panel<ProfileView>()));
                // Waits until no panel is left, then runs 0.2 s more before checking that the
                // modal container is hidden.
                await RecordHost.Until(() => Panels.Length == 0);
                ShellHost.Run(0.2);
                Assert.True(_host.Modal.View.Hidden);
            }

            var calendar = new MacOsCalendarViewModel(_host.Get<IAccessor>());
            // Opens a past ride's panel from the calendar. Its record id is kept so the calendar
            // can be checked after the deletion.
            await RecordHost.Select(calendar, 6);
            var id = ((WorkoutRecordViewModel)Panels.Single()).Model.Id;
            Panel<WorkoutRecordView>().SubHeader.MoreOptions.PerformClick(null);
            Click(RegionHost.Find<NSButton>(_host.Window.ContentView).Single(x => x.Title == "Delete Ride"));
            Click(RegionHost.Find<NotificationWorkoutRecordDeletionView>(_host.Window.ContentView).Single().DeleteButton);
            // The predicate spins the main loop itself, because the deletion only completes while
            // the loop runs.
            await RecordHost.Until(() => { ShellHost.Run(0.05); return Panels.Length == 0; });
            ShellHost.Run(0.2);
            Assert.True(_host.Modal.View.Hidden);
            Assert.DoesNotContain(calendar.Items, x => (x.Content as Client.Desktop.Models.WorkoutRecordModel)?.Id == id);
        }

        [Fact]
        public void A_metric_members_weight_shows_and_saves_in_kg()
        {
            SignIn();
            // The panel's bindings are queued on the run loop for this test only. finally restores
            // the current-thread scheduler so later tests keep it.
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new NSRunloopScheduler());
            try
            {
                Click(_host.Main.View.NavMenu.ProfileButton);
                ShellHost.Run(0.2);
                Assert.Equal(("72.5", "(kg)"), (Panel<ProfileView>().Inputs.WeightInput.StringValue, Panel<ProfileView>().Inputs.WeightUnits));
                Click(Panel<ProfileView>().Footer.SaveButton);
                ShellHost.Run(0.5);
            }
            finally
            {
                RxApp.MainThreadScheduler = CurrentThreadScheduler.Instance;
            }
            // The store is read under its Gate lock, and the weight is compared to two decimal
            // places.
            lock (_host.Server.Store.Gate)
                Assert.Equal(72.5, _host.Server.Store.Members.Single(x => x.Username == "alex").WeightKg, 2);
        }
    }
}
