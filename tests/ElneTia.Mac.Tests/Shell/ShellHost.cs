using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using TinyIoC;

namespace ElneTia.Mac.Tests.Shell
{
    /// <summary>
    /// The window after sign-in, once per test run as the program has it once: the program's container
    /// from TinyIoCConfig over a fresh data folder, the regions from Bootstrapper, AppDelegate's main
    /// window, and the main content activated as the sync screen's Dismiss does. The API stand-in runs
    /// beside it (restartable on its address) and connectivity asks it every 100 ms. Region tests renew the
    /// presentation part of the shared container, so Instance puts the shell's back, and closes the panels.
    /// </summary>
    public sealed class ShellHost
    {
        private static readonly MethodInfo RunPending = typeof(NSApplication).Assembly.GetType("Foundation.MainLoop").GetMethod("RunPending");
        private static ShellHost _instance;
        private static bool _signedInForRides;
        private readonly PresentationEngine _engine;
        private readonly IRegionContainerManager _containers;
        private readonly IMemberService _members;

        private ShellHost()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("elnetia-shell-").FullName);
            Server = ApiServer.ApiHost.Start();
            Splat.Locator.CurrentMutable.Register(() => new ReactiveUI.AppKit.NSControlCommandBinder(), typeof(ReactiveUI.ICreatesCommandBinding));
            TinyIoCConfig.ConfigurePrioritized();
            TinyIoCConfig.Configure(null);
            var accessor = Get<IAccessor>();
            IoC.Register<IHttpClient>(ApiHttpClient.Create(Server.ClientBaseUrl, accessor));
            IoC.Register<INetworkConnectivityService>(new NetworkConnectivityService(Get<IHttpClient>(), TimeSpan.FromMilliseconds(100)));
            _engine = Get<PresentationEngine>();
            _containers = Get<IRegionContainerManager>();
            _members = Get<IMemberService>();

            new Bootstrapper(accessor).PreWindowInitialize();
            Window = AppDelegate.MainWindowController.Window;
            Window.MakeKeyAndOrderFront(null);
            Engine.ActivateRegionContainers(RegionNames.Main);
        }

        public static ShellHost Instance
        {
            get
            {
                // The test's thread plays the program's main thread, as NSApplication.Init makes it at the start.
                NSApplication.Init();
                _instance = _instance ?? new ShellHost();
                _instance.IoC.Register(_instance._engine);
                _instance.IoC.Register<IPresentationEngine>(_instance._engine);
                _instance.IoC.Register<IRegionRegistry>(_instance._engine);
                _instance.IoC.Register(_instance._containers);
                // Other hosts' tests register their own (then closed) member service in the shared container.
                _instance.IoC.Register<IMemberService>(_instance._members);
                _instance.Engine.RemoveAll(RegionNames.Modal);
                return _instance;
            }
        }

        /// <summary>
        /// Lets the program's main loop run for the given time, as the host's loop does between commands.
        /// </summary>
        public static void Run(double seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            do
            {
                RunPending.Invoke(null, null);
                Thread.Sleep(5);
            } while (DateTime.UtcNow < end);
        }

        /// <summary>
        /// Runs the main loop until the condition holds, at most 20 seconds, then asserts it.
        /// </summary>
        public static void Within(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(20);
            while (!condition() && DateTime.UtcNow < end)
                Run(0.02);
            Xunit.Assert.True(condition());
        }

        /// <summary>
        /// alex paid, signed in and synced, and the ride service handed to its listeners as the program's start
        /// does after the window; once per run.
        /// </summary>
        public void SignInForRides()
        {
            if (_signedInForRides)
                return;
            Task.Run(async () =>
            {
                Server.Billing.SetPaid("alex", true);
                await Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
                await Get<ISynchronizationService>().SynchronizeAsync();
                Get<IRideService>().Initialize();
            }).GetAwaiter().GetResult();
            _signedInForRides = true;
        }

        public ApiServer.RunningApiServer Server { get; set; }

        public TinyIoCContainer IoC => TinyIoCContainer.Current;

        public T Get<T>() => IoC.Resolve<T>();

        public IPresentationEngine Engine => Get<IPresentationEngine>();

        public MainWindow Window { get; }

        public ShellViewModel Shell => Get<ShellViewModel>();

        public MainContentViewController Main => Get<MainContentViewController>();

        public ModalRegion Modal => (ModalRegion)_engine.Get(RegionNames.Modal);

        /// <summary>
        /// A visible view below the window's content whose text is the given text.
        /// </summary>
        public NSView Find(string text) => RegionHost.Find<NSView>(Window.ContentView)
            .FirstOrDefault(v => Text(v) == text && !Hidden(v));

        private static string Text(NSView view) => (view as NSButton)?.Title ?? (view as NSTextField)?.StringValue;

        private static bool Hidden(NSView view) => view.Hidden || view.Superview != null && Hidden(view.Superview);

        /// <summary>
        /// The program's HTTP client with its base address from the test instead of the user defaults.
        /// </summary>
        private sealed class ApiHttpClient : Mac.Services.HttpClient
        {
            [ThreadStatic]
            private static string _baseUrl;

            private ApiHttpClient(ISystemInfoProvider systemInfoProvider, IFileLogger logger) : base(systemInfoProvider, logger)
            {
            }

            public static ApiHttpClient Create(string baseUrl, IAccessor accessor)
            {
                _baseUrl = baseUrl;
                return new ApiHttpClient(accessor.Get<Mac.Services.SystemInfoProvider>(), accessor.Get<IFileLogger>());
            }

            protected override string GetBaseUrlFromConfig() => _baseUrl;
        }
    }
}
