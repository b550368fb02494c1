// Stand-in for AppKit.NSWindowController: owns a window. Given a nib name, it loads the window on first
// use as the nib would: the NSWindow class registered under that name is created through its
// initWithCoder: constructor, then the window and its owner get AwakeFromNib and WindowDidLoad runs.
using System;
using System.Linq;
using System.Reflection;
using Foundation;

namespace AppKit
{
	[Register("NSWindowController", true)]
	public partial class NSWindowController : NSResponder
	{
		readonly string windowNibName;
		NSWindow window;

		public NSWindowController(NSCoder coder) : base(coder)
		{
		}

		protected internal NSWindowController(IntPtr handle) : base(handle)
		{
		}

		public NSWindowController(string windowNibName)
		{
			this.windowNibName = windowNibName;
		}

		string windowFrameAutosaveName;

		/// <summary>Also the loaded window's frame autosave name, as in AppKit.</summary>
		public virtual string WindowFrameAutosaveName
		{
			get => windowFrameAutosaveName;
			set
			{
				windowFrameAutosaveName = value;
				window?.SetFrameAutosaveName(value);
			}
		}

		public virtual NSWindow Window
		{
			get
			{
				if (window == null && windowNibName != null)
					LoadWindow();
				return window;
			}
			set => window = value;
		}

		void LoadWindow()
		{
			var type = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => !a.IsDynamic)
				.SelectMany(a =>
				{
					try
					{
						return a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						return e.Types.Where(t => t != null);
					}
				})
				.FirstOrDefault(t => typeof(NSWindow).IsAssignableFrom(t) && t.GetCustomAttribute<RegisterAttribute>(false)?.Name == windowNibName);
			if (type == null)
				throw new InvalidOperationException($"No window class is registered as '{windowNibName}'.");
			Window = (NSWindow)Activator.CreateInstance(type, new NSCoder());
			window.AwakeFromNib();
			AwakeFromNib();
			WindowDidLoad();
		}

		public virtual void WindowDidLoad()
		{
		}
	}
}
