/*
 * Starts the macOS app and gives the rest of the app shared hooks. Startup first installs Rx
 * schedulers: main-thread work is posted to the main dispatch queue or run loop, and task-pool
 * work is wrapped so its exceptions are reported. It then configures the TinyIoC container and
 * hooks the process-wide exception handlers. After that it runs the bootstrapper in two phases
 * around showing the main window. The order matters: schedulers and container registrations must
 * exist before anything resolves through Accessor. The crash avoider is cleaned up in
 * WillFinishLaunching and marked successful only after post-window initialization. Static members
 * such as Accessor, the OS checks, the main-thread helpers and LogAndReportException are shared
 * app-wide.
 */
using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using CoreFoundation;
using ReactiveUI;
using TinyIoC;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Client;
using ElneTia.Client.EventHandlers;
using Foundation;
using AppKit;

namespace ElneTia.Mac
{
    [Register("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
    {
        /// <summary>
        /// Paired across launch callbacks: CleanupPreviousStartup runs in WillFinishLaunching, and
        /// IndicateStartupSucceeded runs only once PostWindowInitialize has returned.
        /// </summary>
        private readonly MacStartupCrashAvoider _startupCrashAvoider = new MacStartupCrashAvoider();

        public static Stopwatch Stopwatch { get; } = new Stopwatch();

        public static MainWindowController MainWindowController { get; } = new MainWindowController();

        /// <summary>
        /// Resolved from the current container on every read, so it only works after
        /// TinyIoCConfig.Configure has run in DidFinishLaunching.
        /// </summary>
        public static IAccessor Accessor => TinyIoCContainer.Current.Resolve<IAccessor>();

        /// <summary>
        /// Started when the delegate is constructed and disposed on the first DidBecomeActive, so
        /// the profiled span runs from construction to first activation; later activations find it
        /// null.
        /// </summary>
        IDisposable _startupStep = Profiler.Watch("Startup");

        /// <summary>
        /// True for any 10.x system with a minor version below 11. For example, 10.10 and 10.9 give
        /// true, 10.12 gives false, and 11.0 gives false because Major is not 10. The result is
        /// cached after the first read.
        /// </summary>
        public static bool IsYosemite
        {
            get
            {
                if (_isYosemite.HasValue)
                {
                    return _isYosemite.Value;
                }

                var osversion = NSProcessInfo.ProcessInfo.OperatingSystemVersion;
                nint yosemiteVersion = 10;
                nint sierraVersion = 11;
                _isYosemite = osversion.Major == yosemiteVersion && osversion.Minor < sierraVersion;

                return _isYosemite.Value;
            }
        }
        /// <summary>
        /// True for 10.14 and later 10.x releases and for any major version above 10. For example,
        /// 10.13 gives false, 10.14 gives true and 11.0 gives true.
        /// </summary>
        public static bool IsAtLeastMojave
        {
            get
            {
                if (_isAtLeastMojave.HasValue)
                {
                    return _isAtLeastMojave.Value;
                }

                var osversion = NSProcessInfo.ProcessInfo.OperatingSystemVersion;
                var yosemiteVersion = 10;
                var mojaveVersion = 14;
                _isAtLeastMojave = osversion.Major > yosemiteVersion || osversion.Major == yosemiteVersion && osversion.Minor >= mojaveVersion;

                return _isAtLeastMojave.Value;
            }
        }

        /// <summary>
        /// Static, lazily filled caches for the two OS checks; null means not computed yet.
        /// </summary>
        static bool? _isYosemite;
        static bool? _isAtLeastMojave;

        public override void WillFinishLaunching(NSNotification notification)
        {
            _startupCrashAvoider.CleanupPreviousStartup();
        }

		public override void DidFinishLaunching (NSNotification notification)
		{
			Debug.WriteLine("***** ENTERING: DidFinishLaunching *****");
			
            // Main-thread Rx work goes to NSRunloopScheduler below, which posts immediate work to
            // the main dispatch queue and timed work to NSTimer.
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new NSRunloopScheduler());

		    // Wraps whatever task-pool scheduler is current, so exceptions thrown in pool work are
		    // reported before being rethrown.
		    RxApp.TaskpoolScheduler = new WrappedScheduler(RxApp.TaskpoolScheduler);
		    Splat.Locator.CurrentMutable.Register(() => new ReactiveUI.AppKit.NSControlCommandBinder(), typeof(ICreatesCommandBinding));

            // Prioritized registrations go in first, then the rest with this delegate; every
            // Accessor call below depends on both.
            TinyIoCConfig.ConfigurePrioritized();
            TinyIoCConfig.Configure(this);

            ElneTia.SQLite.SqliteLogging.Initialize(Accessor.Get<IFileLogger>());
            Accessor.Get<IDiagnosticService>().StartStatLogging();

			Memory.Accessor = Accessor;

			// Building the message and writing it are guarded separately, because formatting
			// ExceptionObject can itself throw. A failed file write is sent to the reporting
			// service instead.
			AppDomain.CurrentDomain.UnhandledException += (s, args) =>
			{
			    var logMessage = "";
			    try
			    {
			        logMessage = "AppDomain.CurrentDomain.UnhandledException: " + args?.ExceptionObject;
			    }
			    catch
			    {
			        logMessage = "AppDomain.CurrentDomain.UnhandledException fired with secondary exception generating logMessage.";
			    }

			    try
			    {
			        TinyIoCContainer.Current.Resolve<IFileLogger>().WriteLine(logMessage, "AppDelegate");
			    }
			    catch(Exception e)
			    {
			        LogAndReportException("AppDomain.UnhandledException file logging", e);
			    }
			};

			TaskScheduler.UnobservedTaskException += (s, e) =>
			{
			    // Marks the task exception observed first, then reports it through the shared
			    // error sink.
			    e.SetObserved();

			    LogAndReportException("TaskScheduler.UnobservedTaskException", e.Exception);
			};

		    // Bootstrapping is split around the window: PreWindowInitialize runs before the main
		    // window is shown, PostWindowInitialize after.
		    var bs = new Bootstrapper(Accessor);
		    bs.PreWindowInitialize();
            MainWindowController.Window.MakeKeyAndOrderFront(this);
		    // Centers the window only on the very first launch; the user-defaults flag makes later
		    // launches skip centering.
		    if (!NSUserDefaults.StandardUserDefaults.BoolForKey("AppHasRunBefore"))
		    {
		        MainWindowController.Window.Center();
		        NSUserDefaults.StandardUserDefaults.SetBool(true, "AppHasRunBefore");
		    }

		    // Xamarin.Mac setting: a native init that fails does not raise a managed exception.
		    ObjCRuntime.Class.ThrowOnInitFailure = false;
		    bs.PostWindowInitialize();
            _startupCrashAvoider.IndicateStartupSucceeded();

            // Scripts run only after startup has been marked successful.
            Accessor.Get<ScriptRunner>().RunAll();

		    // Electron migration step. It validates the installer and, if valid, launches it when
		    // it exists. Each action is written to the file log; the line after the launch is
		    // reached only if the process is still running. Any exception is reported here rather
		    // than propagated, so DidFinishLaunching still completes.
		    try
		    {
                var fileLogger = TinyIoCContainer.Current.Resolve<IFileLogger>();
                var installerService = new Client.Desktop.Services.ElectronInstallerService();

                fileLogger.WriteLine("Action: ValidatingInstaller", "AppDelegate-ElectronMigration");

                if (installerService.ValidateInstaller(out var reason))
                {
                    fileLogger.WriteLine("Action: LaunchMacInstallerIfExists", "AppDelegate-ElectronMigration");

                    var electronInstallerResult = installerService.LaunchMacInstallerIfExists();

                    fileLogger.WriteLine($"Action: AppDidNotExit, InstallerFullName: {electronInstallerResult.InstallerFullName}", "AppDelegate-ElectronMigration");
                }
                else
                {
                    fileLogger.WriteLine($"Action: ValidationFailed, Reason: {reason}",
                        "AppDelegate-ElectronMigration");
                }
            }
		    catch (Exception ex)
		    {
                LogAndReportException("AppDelegate-ElectronMigration", ex);
            }

            Debug.WriteLine("***** EXITING: DidFinishLaunching *****");
		}

        /// <summary>
        /// Shared error sink used by the exception handlers and both schedulers. It resolves the
        /// reporting service on each call and always reports at Error severity.
        /// </summary>
        public static void LogAndReportException(string source, Exception exception)
        {
            Accessor.Get<IReportingService>().LogAndReport(source, exception, ReportSeverity.Error);
        }

        public override void DidBecomeActive (NSNotification notification)
		{
            _startupStep?.Dispose();
            _startupStep = null;

            Accessor.Get<SyncMemberOnAppEnteredForegroundEventHandler>().OnAppEnteredForeground();
		}

		public override void WillTerminate (NSNotification notification)
		{
			// Disposes the device service before writing the closing line to the file log.
			Accessor.Get<IDeviceService>().Dispose();
			Accessor.Get<IFileLogger>().WriteLine("Closing app", "AppDelegate");
		}

		[Export("showHelp:")]
		public void ShowHelp(Foundation.NSObject sender)
		{
			Accessor.Get<IUrlService>().OpenHelpCenter();
		}

		/// <summary>
		/// Returning true quits the app when its last window closes.
		/// </summary>
		public override bool ApplicationShouldTerminateAfterLastWindowClosed(NSApplication sender)
		{
			Debug.WriteLine("ApplicationShouldTerminateAfterLastWindowClosed");
			return true;
		}

		/// <summary>
		/// Null actions are ignored; otherwise the work is handed to the shared
		/// MainWindowController.
		/// </summary>
		public static void BeginInvokeOnMainThread(Action action)
		{
			if (action == null)
				return;
			MainWindowController.BeginInvokeOnMainThread(action);
		}

		public static void InvokeOnMainThread(Action action)
		{
			if (action == null)
				return;
			MainWindowController.InvokeOnMainThread(action);
		}
	}

    /// <summary>
    /// Decorator over another IScheduler that reports exceptions thrown by scheduled actions, then
    /// rethrows them.
    /// </summary>
    public class WrappedScheduler : IScheduler
    {
        private readonly IScheduler _scheduler;

        public WrappedScheduler(IScheduler scheduler)
        {
            _scheduler = scheduler ?? throw new ArgumentNullException(nameof(scheduler));
        }

        public DateTimeOffset Now
        {
            get { return _scheduler.Now; }
        }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return _scheduler.Schedule(state, Wrap(action));
        }

        /// <summary>
        /// Converts the absolute time to a delay. For example, a due time 200 ms in the past gives
        /// -200 ms, so the action is scheduled immediately; one 50 ms ahead uses the 50 ms delay.
        /// </summary>
        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var dueTimeSpan = dueTime - this.Now;
            return dueTimeSpan.TotalMilliseconds <= 0.0 ? 
                _scheduler.Schedule(state, Wrap(action)) // If the target is in the past, schedule it immediately 
                : _scheduler.Schedule(state, dueTimeSpan, Wrap(action));
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return _scheduler.Schedule(state, dueTime, Wrap(action));
        }

        /// <summary>
        /// Passes this wrapper, not the inner scheduler, to the action. Any recursive scheduling
        /// the action does therefore also goes through Wrap and stays reported.
        /// </summary>
        Func<IScheduler, TState, IDisposable> Wrap<TState>(Func<IScheduler, TState, IDisposable> action)
        {
            return (scheduler, state) =>
            {
                try
                {
                    return action(this, state);
                }
                catch (Exception unhandledException)
                {
                    // The exception is reported wrapped in a SchedulerException with empty stack
                    // text; throw then rethrows the original unchanged.
                    AppDelegate.LogAndReportException("WrappedScheduler.Wrap", new SchedulerException("", unhandledException));
                    throw;
                }
            };
        }
    }

    /// <summary>
    /// Scheduler whose immediate work runs on the main dispatch queue and whose delayed work runs
    /// from an NSTimer on the calling thread's run loop.
    /// </summary>
    public class NSRunloopScheduler : IScheduler
    {
        public DateTimeOffset Now
        {
            get { return DateTimeOffset.Now; }
        }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            // Returned before the action runs; it receives the action's own disposable once the
            // queued block executes.
            var innerDisp = new SingleAssignmentDisposable();

            Func<IDisposable> wappedAction = Wrap(state, action);

            DispatchQueue.MainQueue.DispatchAsync(() =>
            {
                try
                {
                    innerDisp.Disposable = wappedAction();
                }
                catch (ObjectDisposedException)
                {
                    // This apears to be a harmless race with deactivate.'
                }
            });

            return innerDisp;
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var dueTimeSpan = dueTime - this.Now;
            return dueTimeSpan.TotalMilliseconds <= 0.0 ? 
                Schedule(state, action) // If the target is in the past, schedule it immediately 
                : Schedule(state, dueTimeSpan, action);
        }

        /// <summary>
        /// Disposing the result sets isCancelled, invalidates the timer and disposes what the
        /// action returned. That is Disposable.Empty until the action has run.
        /// </summary>
        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var innerDisp = Disposable.Empty;

            var isCancelled = false;

            Func<IDisposable> wappedAction = Wrap(state, action);

            var timer = NSTimer.CreateScheduledTimer(dueTime, delegate
            {
                if (!isCancelled)
                {
                    innerDisp = wappedAction();
                }
            });

            return Disposable.Create(() =>
            {
                isCancelled = true;
                timer.Invalidate();
                innerDisp.Dispose();
            });
        }

        /// <summary>
        /// Same reporting wrapper as WrappedScheduler's, passing this scheduler to the action for
        /// recursive scheduling.
        /// </summary>
        Func<IDisposable> Wrap<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return () =>
            {
                try
                {
                    return action(this, state);
                }
                catch (Exception unhandledException)
                {
                    AppDelegate.LogAndReportException("NSRunloopScheduler.Wrap", new SchedulerException("", unhandledException));
                    throw;
                }
            };
        }

    }

    /// <summary>
    /// The message prefixes the given text with a fixed header; the original exception is kept as
    /// InnerException.
    /// </summary>
    public class SchedulerException : Exception {

        public SchedulerException(string stackTrace, Exception innerException)
            : base($"Exception thrown through scheduler:\n{stackTrace}", innerException) {
        }
    }
}
