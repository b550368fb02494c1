/*
 * Builds a signed-in, synced test client for the calendar tests. Start launches the API server,
 * marks the member paid, and creates a SignInHost. It registers the calendar's services in the
 * host's container before anything resolves them, then logs in through the login view model. It
 * waits for the sync screen to report completion and clears the shown screens, so each test starts
 * from an empty record. Dispose tears down the host first and then the server.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;
using ElneTia.Mac.Tests.SignIn;
using ReactiveUI;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// The API stand-in with member alex (or the one given) paid, signed in and synced through SignInHost, with the calendar's
    /// data source, onboarding, favourite, ride record services and workout cache registered as TinyIoCConfig registers them.
    /// </summary>
    public sealed class CalendarHost : IDisposable
    {
        /// <summary>
        /// Private, so an instance only comes from Start, after sign-in and sync have finished.
        /// </summary>
        private CalendarHost(ApiServer.RunningApiServer server, SignInHost host)
        {
            Server = server;
            Host = host;
        }

        public ApiServer.RunningApiServer Server { get; }

        public SignInHost Host { get; }

        /// <summary>
        /// Resolved on each access rather than stored.
        /// </summary>
        public IAccessor Accessor => Host.Get<IAccessor>();

        public static async Task<CalendarHost> Start(string username = "alex", string password = "pedal-hard-1")
        {
            var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid(username, true);
            // No folder is given here, unlike the settings test.
            var host = new SignInHost(server.ClientBaseUrl);
            // All registrations come before the login below, since the login and the sync may
            // resolve these services.
            host.Database.IoC.Register<ICalendarDataSource, EagerCalendarDataSource>().AsSingleton();
            host.Database.IoC.Register<ICalendarOnboardingService, DesktopCalendarOnboardingService>().AsSingleton();
            host.Database.IoC.Register<ICalendarOnboardingPopupService, DesktopCalendarOnboardingPopupService>().AsSingleton();
            host.Database.IoC.Register<IMemberWorkoutModelService, MemberMemberWorkoutModelService>().AsSingleton();
            host.Database.IoC.Register<WorkoutRecordModelService>().AsSingleton();
            // The interface resolves through a factory to the concrete singleton, so both names
            // share one instance.
            host.Database.IoC.Register<IWorkoutRecordModelService>((c, p) => c.Resolve<WorkoutRecordModelService>());
            host.Database.IoC.Register<WorkoutRecordFileService>().AsSingleton();
            host.Database.IoC.Register<IWorkoutRecordFileReader>((c, p) => c.Resolve<WorkoutRecordFileService>());
            host.Database.IoC.Register<IWorkoutRecordFileService>((c, p) => c.Resolve<WorkoutRecordFileService>());
            host.Database.IoC.Register<WorkoutRecordService>().AsSingleton();
            host.Database.IoC.Register<IWorkoutRecordService>((c, p) => c.Resolve<WorkoutRecordService>());
            host.Database.IoC.Register<IRideDownloadService, RideDownloadService>().AsSingleton();
            host.Database.IoC.Register<WorkoutModelCache>().AsSingleton();
            host.Database.IoC.Register<IModelCache<WorkoutModel>>((c, p) => c.Resolve<WorkoutModelCache>());
            host.Database.IoC.Register<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>((c, p) => c.Resolve<WorkoutModelCache>());
            var login = host.Get<LoginViewModel>();
            login.Username = username;
            login.Password = password;
            await login.Login.Execute();
            // The login is expected to show the sync screen first; the cast throws if anything
            // else is shown first.
            var sync = (SyncViewModel) host.Screens.Shown[0].Item;
            // Waits for IsComplete to become true; Timeout throws after 30 seconds rather than
            // hanging the test.
            await sync.WhenAnyValue(x => x.IsComplete).Where(x => x).FirstAsync().Timeout(TimeSpan.FromSeconds(30)).ToTask();
            // Cleared so that tests see only the screens their own actions show.
            host.Screens.Shown.Clear();
            return new CalendarHost(server, host);
        }

        /// <summary>
        /// Each call makes a new view model, so its items reflect the data as it stands at that
        /// moment.
        /// </summary>
        public MacOsCalendarViewModel NewCalendar() => new MacOsCalendarViewModel(Accessor);

        /// <summary>
        /// The client host is disposed before the server it talks to.
        /// </summary>
        public void Dispose()
        {
            Host.Dispose();
            Server.Dispose();
        }
    }
}
