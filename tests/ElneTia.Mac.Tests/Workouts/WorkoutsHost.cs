/*
 * Builds a signed-in client for the workout tests. It starts the API server, marks the test member
 * as paid, signs in through the login view model, waits for the first sync to finish, and adds the
 * workout caches and view models to the container. The server and the database folder outlive a
 * restart, so data saved before Restart is read back by the next host. Dispose tears down the
 * host, then the server, then deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Tests.SignIn;
using ReactiveUI;

namespace ElneTia.Mac.Tests.Workouts
{
    /// <summary>
    /// The API stand-in with alex paid, signed in and synced through the sign-in part of the program's
    /// container, plus the workouts part registered as TinyIoCConfig registers it.
    /// </summary>
    public sealed class WorkoutsHost : IDisposable
    {
        private WorkoutsHost(ApiServer.RunningApiServer server, SignInHost host)
        {
            Server = server;
            Host = host;
        }

        public ApiServer.RunningApiServer Server { get; }

        public SignInHost Host { get; }

        public T Get<T>() => Host.Get<T>();

        /// <summary>
        /// The database left in its folder: the program's next start.
        /// </summary>
        public WorkoutsHost Restart()
        {
            // The old host is disposed before the new one opens the same database folder.
            Host.Dispose();
            // The container is new, so the workout registrations are added again.
            return new WorkoutsHost(Server, Register(new SignInHost(Server.ClientBaseUrl, Host.Database.Folder)));
        }

        public static async Task<WorkoutsHost> Start()
        {
            var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            var host = Register(new SignInHost(server.ClientBaseUrl));

            var login = host.Get<LoginViewModel>();
            login.Username = "alex";
            login.Password = "pedal-hard-1";
            await login.Login.Execute();
            var sync = (SyncViewModel) host.Screens.Shown.Single().Item;
            // Waits until the sync screen reports IsComplete; after 30 seconds, Timeout fails the
            // start with a TimeoutException instead of hanging.
            await sync.WhenAnyValue(x => x.IsComplete).Where(x => x).FirstAsync().Timeout(TimeSpan.FromSeconds(30)).ToTask();
            return new WorkoutsHost(server, host);
        }

        private static SignInHost Register(SignInHost host)
        {
            var c = host.Database.IoC;
            // Each cache is a singleton, and its interfaces resolve to that same instance, so
            // every list and service sees the same data.
            c.Register<WorkoutModelCache>().AsSingleton();
            c.Register<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>((x, p) => x.Resolve<WorkoutModelCache>());
            c.Register<IModelCache<WorkoutModel>>((x, p) => x.Resolve<WorkoutModelCache>());
            c.Register<IMemberWorkoutModelService, MemberMemberWorkoutModelService>().AsSingleton();
            c.Register<TeamMemberWorkoutModelCache>().AsSingleton();
            c.Register<IModelCache<TeamModel>>((x, p) => x.Resolve<TeamMemberWorkoutModelCache>());
            c.Register<VideoGroupModelCache>().AsSingleton();
            c.Register<ElneTia.Interfaces.IAppLauncher, Mac.Services.AppLauncher>().AsSingleton();
            c.Register<IModelCache<VideoGroupModel>>((x, p) => x.Resolve<VideoGroupModelCache>());
            // There is one filter object per container, so a term or filter set on it narrows
            // every list at once.
            c.Register<FiltersViewModel>().AsSingleton();
            return host;
        }

        public void Dispose()
        {
            Host.Dispose();
            Server.Dispose();
            // The folder is deleted last, once the host holding the database has been disposed.
            Directory.Delete(Host.Database.Folder, true);
        }
    }
}
