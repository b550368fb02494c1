using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;
using ElneTia.Mac.Tests.SignIn;
using ReactiveUI;

namespace ElneTia.Mac.Tests.Plans
{
    /// <summary>
    /// A paid member signed in and synced against the API stand-in, with the plan services and
    /// navigation registered as TinyIoCConfig registers them.
    /// </summary>
    public sealed class PlansHost : IDisposable
    {
        private readonly ApiServer.RunningApiServer _server;

        private PlansHost(ApiServer.RunningApiServer server, SignInHost host)
        {
            _server = server;
            Host = host;
        }

        public SignInHost Host { get; }

        public ScreenLog Screens => Host.Screens;

        public T Get<T>() => Host.Get<T>();

        public static async Task<PlansHost> StartAsync()
        {
            var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            var host = new SignInHost(server.ClientBaseUrl);
            var c = host.Database.IoC;
            c.Register<ITextService, TextService>().AsSingleton();
            c.Register<IPlanService, PlanService>().AsSingleton();
            c.Register<IPlanNavigation, PlanNavigation>().AsSingleton();
            c.Register<IPlanPhasesNavigation, PlanPhasesNavigation>().AsSingleton();
            c.Register<IPlanCategoryPlansNavigation, PlanCategoryPlansNavigation>().AsSingleton();
            c.Register<IPlanSpecialtiesNavigation, PlanSpecialtiesNavigation>().AsSingleton();

            var login = host.Get<LoginViewModel>();
            login.Username = "alex";
            login.Password = "pedal-hard-1";
            await login.Login.Execute();
            var sync = (SyncViewModel) host.Screens.Shown[0].Item;
            await sync.WhenAnyValue(x => x.IsComplete).Where(x => x).FirstAsync().Timeout(TimeSpan.FromSeconds(30)).ToTask();
            host.Screens.Shown.Clear();
            return new PlansHost(server, host);
        }

        public void Dispose()
        {
            Host.Dispose();
            _server.Dispose();
        }
    }
}
