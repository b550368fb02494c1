// Stand-in for AppKit.NSApplication: the one application object, keeping its windows (front to back
// in order of ordering-in), key and main window, delegate, appearance and menu. Main is where the host's
// loop (AppHost) takes over.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;

namespace AppKit
{
	[Register("NSApplication", true)]
	public partial class NSApplication : NSResponder
	{
		static NSApplication shared;
		readonly List<NSWindow> windows = new List<NSWindow>();
		NSWindow keyWindow;
		NSWindow mainWindow;

		NSApplication()
		{
		}

		public static NSString DidChangeScreenParametersNotification { get; } = new NSString("NSApplicationDidChangeScreenParametersNotification");

		public static NSApplication SharedApplication => shared ??= new NSApplication();

		/// <summary>Prepares the host: creates the shared application; the calling thread becomes the main thread.</summary>
		public static void Init()
		{
			_ = SharedApplication;
			MainLoop.MakeCurrentThreadMain();
		}

		/// <summary>
		/// Runs the application as the main nib and AppKit would: the nib's menu becomes the main menu (see
		/// MainNib), the class registered as "AppDelegate" becomes the delegate and is told of launching and
		/// activation, then the host's loop runs (see AppHost). It does not return; the "quit" command or the
		/// terminate: action ends the process.
		/// </summary>
		public static void Main(string[] args)
		{
			Init();
			var type = Assembly.GetEntryAssembly().GetTypes().FirstOrDefault(t => typeof(NSApplicationDelegate).IsAssignableFrom(t)
				&& t.GetCustomAttribute<RegisterAttribute>(false)?.Name == "AppDelegate");
			if (type == null)
				throw new InvalidOperationException("No application delegate is registered as 'AppDelegate'.");
			var app = SharedApplication;
			app.MainMenu = MainNib.LoadMenu(NSBundle.MainBundle) ?? app.MainMenu;
			app.Delegate = (NSApplicationDelegate)Activator.CreateInstance(type);
			app.Delegate.WillFinishLaunching(new NSNotification("NSApplicationWillFinishLaunchingNotification", app));
			app.Delegate.DidFinishLaunching(new NSNotification("NSApplicationDidFinishLaunchingNotification", app));
			app.Delegate.DidBecomeActive(new NSNotification("NSApplicationDidBecomeActiveNotification", app));
			AppHost.Run(app);
		}

		public virtual NSApplicationDelegate Delegate { get; set; }

		/// <summary>
		/// Sends an action message: to the target, or with none to the first object of the key window's
		/// first responder, the key window, the application and its delegate that has a method exported
		/// under the selector. Returns false when none has.
		/// </summary>
		public virtual bool SendAction(ObjCRuntime.Selector theAction, NSObject theTarget, NSObject sender)
		{
			var candidates = theTarget != null ? new[] { theTarget } : new NSObject[] { KeyWindow?.FirstResponder, KeyWindow, this, Delegate };
			foreach (var candidate in candidates.Where(c => c != null))
			{
				var method = candidate.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<ExportAttribute>()?.Selector == theAction.Name);
				if (method == null)
					continue;
				method.Invoke(candidate, new object[] { sender });
				return true;
			}
			return false;
		}

		/// <summary>The delegate hears WillTerminate, then the process ends with exit code 0 (the menu's Quit).</summary>
		[Export("terminate:")]
		public virtual void Terminate(NSObject sender)
		{
			Delegate?.WillTerminate(new NSNotification("NSApplicationWillTerminateNotification", this));
			Environment.Exit(0);
		}

		public virtual NSAppearance Appearance { get; set; }

		public virtual NSMenu MainMenu { get; set; } = new NSMenu();

		public virtual NSWindow[] Windows
		{
			get
			{
				lock (windows)
					return windows.ToArray();
			}
		}

		public virtual NSWindow KeyWindow
		{
			get => keyWindow;
			internal set => keyWindow = value;
		}

		public virtual NSWindow MainWindow
		{
			get => mainWindow;
			internal set => mainWindow = value;
		}

		internal void AddWindow(NSWindow window)
		{
			lock (windows)
			{
				windows.Remove(window);
				windows.Insert(0, window);
			}
		}

		internal void WindowOrderedOut(NSWindow window)
		{
			if (keyWindow == window)
				keyWindow = null;
			if (mainWindow == window)
				mainWindow = null;
		}

		internal void RemoveWindow(NSWindow window)
		{
			lock (windows)
				windows.Remove(window);
		}
	}
}
