/*
 * Hosts the app's main window in two layouts: a normal window with a minimum size, and a minimal
 * mode where the window is a full-width strip of fixed height at status level. OnWindowLoaded
 * wires the window events, builds and registers the stacked full-size regions, and then subscribes
 * to ShellViewModel.IsMinimal so that UpdateMode switches layouts. UpdateMode, SendEvent and the
 * two transitions share the saved normal-mode frame, the last seen screen and the _isModeChanging
 * flag. That flag lets a mode switch bypass the minimum-size clamp in the SetFrame override.
 * Resizing, modal closing and screen changes are exposed to other code as observables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using AppKit;
using ElneTia.Client.Desktop.Models;
using Foundation;
using CoreGraphics;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Regions;

namespace ElneTia.Mac
{
	public partial class MainWindow : NSWindow
	{
		/// <summary>
		/// Minimum size in normal mode, unless the screen is 768 points tall or less (see
		/// SetMinMaxSize).
		/// </summary>
		public static readonly CGSize DefaultMinSize = new CGSize(1024, 768);

		private readonly DebuggingTools.DebugKeyboardCommands _keyboardCommands = new DebuggingTools.DebugKeyboardCommands();

		/// <summary>
		/// Empty works as a "not captured" marker. UpdateMode captures this value, and
		/// TransitionToNormalView restores it and then resets it to Empty.
		/// </summary>
		private CGPoint _lastNonminimizedLocation = CGPoint.Empty;
		private CGSize _lastNonminimizedSize = CGSize.Empty;

        /// <summary>
        /// Only normal mode updates this value, so the SetFrame override always clamps against the
        /// normal-mode minimum, even while minimal.
        /// </summary>
        private CGSize _actualMinSize = DefaultMinSize;
        
		/// <summary>
		/// Starts as false. WillResize pushes true and DidResize pushes false, so subscribers see
		/// whether a live resize is in progress.
		/// </summary>
		private readonly ISubject<bool> _resizing = new BehaviorSubject<bool>(false);
		private readonly ISubject<Unit> _modalClosing = new Subject<Unit>();

        private ContentRegion _shellRegion, _shellContentRegion, _rideRegion;
        private ModalRegion _modalRegion;
		private NotificationRegion _notificationRegion;
		private NotificationRegion _rideNotificationRegion;
		private NSLayoutConstraint[] _rideNotificationRegionLayoutConstraints;

		public MainWindow(IntPtr handle) : base(handle)
		{
		}

		[Export("initWithCoder:")]
		public MainWindow(NSCoder coder) : base(coder)
		{
		}

        /// <summary>
        /// Fixed height of the window, in points, while in minimal mode.
        /// </summary>
        private const int MinimalViewHeight = 180;
        /// <summary>
        /// _isModeChanging is true only around programmatic frame changes, so the SetFrame override
        /// skips its minimum-size clamp.
        /// </summary>
        private bool _isMinimal, _isModeChanging;

		/// <summary>
		/// Set by DidChangeScreen and consumed by the next left mouse-down in SendEvent, which does
		/// the real screen comparison.
		/// </summary>
		private bool _didChangeScreenCalled;
		private NSScreen _lastScreen;
        private readonly ISubject<NSScreen> _screenChanged = new Subject<NSScreen>();

        internal IAccessor Accessor => AppDelegate.Accessor;

		private FileLogWriter _logWriter;

		/// <summary>
		/// Created lazily on first use, so Accessor is only touched once logging is needed.
		/// </summary>
		public FileLogWriter LogWriter => _logWriter ?? (_logWriter = new FileLogWriter(Accessor.Get<IFileLogger>(), GetType()));

        public Region ShellRegion => _shellRegion;

	    public ShellViewModel ShellViewModel { get; set; }

		public void OnWindowLoaded()
		{
			// Layer-backing the content view lets the region views below share one layer tree.
			ContentView.WantsLayer = true;

			_keyboardCommands.PrintHelp();
			LogScreenFrames("OnWindowLoaded");

			DidChangeBackingProperties += delegate
			{
				LogScreenFrames("DidChangeBackingProperties");
			};

			// Sizes are set before the regions are built, and again whenever the display
			// configuration changes.
			SetMinMaxSize();

			NSNotificationCenter.DefaultCenter.AddObserver(NSApplication.DidChangeScreenParametersNotification, _ =>
			{                
				LogScreenFrames("DidChangeScreenParametersNotification");
				SetMinMaxSize();
			});

			// Must be resolved before the WhenAnyValue subscription below, which reads IsMinimal
			// from this property.
			ShellViewModel = Accessor.Get<ShellViewModel>();

			Title = string.Empty;
			BackgroundColor = Colors.Black;
			MovableByWindowBackground = false;

			// Must run before the Shown subscription below and before ModalShown is read, because
			// both dereference _modalRegion.
			DefinePrimaryRegions();

			LogWindowFrame("OnWindowLoaded");
			DidResize += delegate
			{
				_resizing.OnNext(false);
				LogWindowFrame("DidResize");
			};

			// The proposed size is returned unchanged; the handler only signals that a resize has
			// begun.
			WillResize = (s, size) =>
			{
				_resizing.OnNext(true);
				return size;
			};

            DidChangeScreen += delegate
            {
                _didChangeScreenCalled = true;

                // Only the first screen is captured here. Later changes are detected by comparing
                // frames in SendEvent.
                if (_lastScreen == null)
                {
                    _lastScreen = Screen ?? NSScreen.MainScreen;
                }
            };

			this.WillClose += delegate
			{
				HandleClose();
			}; 

            // WhenAnyValue also emits the current value, so UpdateMode runs once at load and
            // records the initial frame.
            this.WhenAnyValue(w => w.ShellViewModel.IsMinimal)
				.Subscribe(UpdateMode);

			this.WhenAnyObservable(w => w._modalRegion.Shown)
			    .Where(shown => !shown)
			    .Subscribe(_ => _modalClosing.OnNext(Unit.Default));
		}

		public IObservable<bool> Resizing => _resizing;
		public IObservable<Unit> ModalClosing => _modalClosing;
		public IObservable<Unit> ModalShown => _modalRegion.ShowComplete;
		public IObservable<NSScreen> ScreenChanged => _screenChanged;

		/// <summary>
		/// After a screen change, the first left mouse-down compares the current screen's frame
		/// with the last one recorded. If the window is minimal and the frame differs, the strip is
		/// re-snapped to the new screen and ScreenChanged fires.
		/// </summary>
		public override void SendEvent(NSEvent theEvent)
        {
            if (theEvent.Type == NSEventType.LeftMouseDown && _didChangeScreenCalled)
            {
                var currentScreen = Screen ?? NSScreen.MainScreen;
                bool screenChanged = false;
                if (currentScreen.Frame.Width != _lastScreen.Frame.Width
                    ||
                    currentScreen.Frame.Height != _lastScreen.Frame.Height
                    ||
                    currentScreen.Frame.X != _lastScreen.Frame.X
                    ||
                    currentScreen.Frame.Y != _lastScreen.Frame.Y)
                {                    
                    _lastScreen = currentScreen;
                    screenChanged = true;
                }

                if (_isMinimal && screenChanged)
                {
                    // Clearing the saved location makes UpdateMode compute a centered location on
                    // the new screen when the window leaves minimal mode.
                    _lastNonminimizedLocation = CGPoint.Empty;
                    SetMinMaxSize();
                    // Raised as in UpdateMode, so that any pass through the SetFrame override
                    // during the move skips the normal-mode clamp.
                    _isModeChanging = true;
                    SetFrame(GetMinimalModeRect(), true, false);
                    _isModeChanging = false;
                    _screenChanged.OnNext(_lastScreen);
                }

                _didChangeScreenCalled = false;
            }

            base.SendEvent(theEvent);
        }

		public override void KeyDown(NSEvent theEvent)
		{
			_keyboardCommands.KeyDown(theEvent.KeyCode);
			base.KeyDown(theEvent);
		}

		public override void KeyUp(NSEvent theEvent)
		{
			_keyboardCommands.KeyUp(theEvent.KeyCode);
			base.KeyUp(theEvent);
		}

		/// <summary>
		/// Returns the window to normal mode before closing, and then closes any child windows.
		/// </summary>
		void HandleClose()
		{
			UpdateMode(false);

			if (ChildWindows != null)
			{
				foreach (var window in ChildWindows)
				{
					window?.Close();
				}
			}
		}

		public void ForceCloseModal()
		{
			_modalRegion.SlideOut();
		}

		public void OnRideViewHidden()
		{
			// The guard keeps repeated calls from adding the view and its constraints twice.
			if (_shellRegion.View.Subviews.Contains(_shellContentRegion.View))
				return;

			_shellRegion.View.AddSubview(_shellContentRegion.View);

			_shellRegion.View.AddConstraints(_shellContentRegion.View.SameAs(_shellRegion.View));

			// Runs on the whole content view after the shell content is attached again.
			Accessor.Get<IDisableHoverManager>().Execute(ContentView);
		}

		public void OnRideViewShown()
		{
			// Detaches the shell content view while the ride is shown. OnRideViewHidden attaches
			// it again.
			_shellContentRegion.View.RemoveFromSuperview();
		}

		/// <summary>
		/// Builds the layer-backed regions and stacks them. Traced from the bottom up, the order is
		/// shell, modal, notification, ride, then ride notification. Each region is pinned to fill
		/// the content view, and then registered by name.
		/// </summary>
		private void DefinePrimaryRegions()
		{
			_shellRegion = new ContentRegion
			{
				View =
				{
					TranslatesAutoresizingMaskIntoConstraints = false,
					WantsLayer = true,
				},
			};

            _shellContentRegion = new ContentRegion
            {
                View =
                {
                    BackgroundColor = Colors.Charcoal,
                    TranslatesAutoresizingMaskIntoConstraints = false,
					WantsLayer = true
                }
            };

            // Declared as ContentRegion but built as RideContentRegion.
            _rideRegion = new RideContentRegion
			{
				View =
				{
					TranslatesAutoresizingMaskIntoConstraints = false,
					WantsLayer = true
				}
			};

			_modalRegion = new ModalRegion(500)
			{
				View =
				{
					TranslatesAutoresizingMaskIntoConstraints = false,
					WantsLayer = true
				}
			};

			_notificationRegion = new NotificationRegion
			{
				View =
				{
					TranslatesAutoresizingMaskIntoConstraints = false,
					WantsLayer = true
				}
			};

			_rideNotificationRegion = new NotificationRegion
			{
				View =
				{
					TranslatesAutoresizingMaskIntoConstraints = false,
					WantsLayer = true
				}
			};

			// The shell content view is nested inside the shell region, not in the content view,
			// so OnRideViewShown can detach it alone.
			_shellRegion.View.AddSubview(_shellContentRegion.View);
			_shellRegion.View.AddConstraints(_shellContentRegion.View.SameAs(_shellRegion.View));

			ContentView.AddSubview(_shellRegion.View);
            ContentView.AddSubview(_modalRegion.View, NSWindowOrderingMode.Above, _shellRegion.View);
            ContentView.AddSubview(_rideRegion.View);
			ContentView.AddSubview(_notificationRegion.View, NSWindowOrderingMode.Above, _modalRegion.View);
			ContentView.AddSubview(_rideNotificationRegion.View, NSWindowOrderingMode.Above, _rideRegion.View);

			ContentView.AddConstraints(_shellRegion.View.SameAs(ContentView));
            ContentView.AddConstraints(_modalRegion.View.SameAs(ContentView));
			ContentView.AddConstraints(_rideRegion.View.SameAs(ContentView));
			ContentView.AddConstraints(_notificationRegion.View.SameAs(ContentView));

			// These constraints are kept in a field so the minimal transition can remove them and
			// the normal transition can add them back.
			_rideNotificationRegionLayoutConstraints = _rideNotificationRegion.View.SameAs(ContentView).ToLayoutConstraints();
			ContentView.AddConstraints(_rideNotificationRegionLayoutConstraints);
			// Mirrors the AddConstraints call just above. Both transitions read this flag so the
			// constraints are never added or removed twice.
			_notificationRegionConstraintsAdded = true;
			
			Accessor.Get<IRegionRegistry>().Register(RegionNames.Shell, _shellRegion);
            Accessor.Get<IRegionRegistry>().Register(RegionNames.ShellContent, _shellContentRegion);
            Accessor.Get<IRegionRegistry>().Register(RegionNames.Modal, _modalRegion);
			Accessor.Get<IRegionRegistry>().Register(RegionNames.Notification, _notificationRegion);
			Accessor.Get<IRegionRegistry>().Register(RegionNames.Ride, _rideRegion);
			Accessor.Get<IRegionRegistry>().Register(RegionNames.RideNotification, _rideNotificationRegion);
            // ShellContent and Ride are registered as siblings in the region registry.
            Accessor.Get<IRegionRegistry>().RegisterSiblings(RegionNames.ShellContent, RegionNames.Ride);
		}

		/// <summary>
		/// Outside a mode change, a frame that is narrower or shorter than _actualMinSize is
		/// replaced by a centered rect of that minimum size. For example, a request for 800×600 on
		/// a 1440×900 screen at origin 0,0 becomes 1024×768 at (208,66).
		/// </summary>
		public override void SetFrame(CGRect frameRect, bool display)
		{
			if (!_isModeChanging)
			{
				if (frameRect.Width < _actualMinSize.Width || frameRect.Height < _actualMinSize.Height)
				{
					frameRect = GetNormalModeRect(_actualMinSize);
				}
			}

			base.SetFrame(frameRect, display);
		}

		/// <summary>
		/// Saves the normal frame if it is not already saved. If the window is currently minimal,
		/// its frame is the strip, so the location is computed by centering the saved size instead.
		/// _isMinimal is set before SetMinMaxSize, which reads it. The content view stays hidden
		/// during the switch, and the modal is closed afterwards.
		/// </summary>
		private void UpdateMode(bool minimal)
		{
			if (_lastNonminimizedSize == CGSize.Empty)
			{
				_lastNonminimizedSize = Frame.Size;
			}

			if (_lastNonminimizedLocation == CGPoint.Empty)
			{
				if (!_isMinimal)
				{
					_lastNonminimizedLocation = Frame.Location;
				}
				else
				{
					_lastNonminimizedLocation = GetNormalModeRect(_lastNonminimizedSize).Location;
				}
			}

			if (_lastScreen == null)
			{
				_lastScreen = Screen ?? NSScreen.MainScreen;
			}

			_isMinimal = minimal;

			_isModeChanging = true;
			ContentView.Hidden = true;
			SetMinMaxSize();

			if (minimal)
			{
				TransitionToMinimalView();
			}
			else
			{
				TransitionToNormalView();
			}

			ContentView.Hidden = false;
			_isModeChanging = false;

            ForceCloseModal();
		}

		private CGRect GetMinimalModeRect()
		{
			// The width comes from the full screen frame and the y value from the visible frame's
			// Top, at a height of 180.
			var screen = Screen ?? NSScreen.MainScreen;
			return new CGRect(screen.Frame.Left,
				screen.VisibleFrame.Top,
				screen.Frame.Width,
				MinimalViewHeight);
		}

        private bool _notificationRegionConstraintsAdded = false;

		private void TransitionToMinimalView()
		{
			// The ride notification region loses its fill constraints while the window is a strip.
			if (_notificationRegionConstraintsAdded)
			{
				ContentView.RemoveConstraints(_rideNotificationRegionLayoutConstraints);
				_notificationRegionConstraintsAdded = false;
			}

			SetFrame(GetMinimalModeRect(), true, false);
			// Status level keeps the strip above normal-level windows.
			Level = NSWindowLevel.Status;
		}

		/// <summary>
		/// Clamps the size to the screen and centers it, offset by the screen's Left and Top. For
		/// example, 2000×1000 on a 1440×900 screen at origin 0,0 becomes 1440×900 at (0,0).
		/// </summary>
		private CGRect GetNormalModeRect(CGSize windowSize)
		{
			var screen = Screen ?? NSScreen.MainScreen;

			var w = windowSize.Width;
			var h = windowSize.Height;

			if (w > screen.Frame.Width)
			{
				w = screen.Frame.Width;
			}

			if (h > screen.Frame.Height)
			{
				h = screen.Frame.Height;
			}

			return new CGRect((screen.Frame.Width - w) / 2 + screen.Frame.Left,
				(screen.Frame.Height - h) / 2 + screen.Frame.Top,
				w,
				h);
		}

		private void TransitionToNormalView()
		{
			if (!_notificationRegionConstraintsAdded)
			{
				ContentView.AddConstraints(_rideNotificationRegionLayoutConstraints);
				_notificationRegionConstraintsAdded = true;
			}

			var rect = new CGRect(_lastNonminimizedLocation, _lastNonminimizedSize);

			// If the saved frame is missing or below the minimum (an empty size is 0×0), the
			// window falls back to a centered minimum-size rect.
			if (rect.Width < _actualMinSize.Width || rect.Height < _actualMinSize.Height)
			{
				rect = GetNormalModeRect(_actualMinSize);
			}

			SetFrame(rect, true, false);
			// Resetting these values makes the next UpdateMode capture a fresh normal frame.
			_lastNonminimizedLocation = CGPoint.Empty;
			_lastNonminimizedSize = CGSize.Empty;
			Level = NSWindowLevel.Normal;
		}

		private void SetMinMaxSize()
		{
			var screen = Screen ?? NSScreen.MainScreen;
			var minSize = DefaultMinSize;
			var maxSize = screen.Frame.Size;

			if (_isMinimal)
			{
				// Minimal mode fixes both bounds, so the user cannot resize the strip.
				minSize = new CGSize(screen.Frame.Width, MinimalViewHeight);
				maxSize = new CGSize(screen.Frame.Width, MinimalViewHeight);
			}
			else
			{
				// On short screens the minimum becomes the full screen width by 768 minus the menu
				// bar height. For example, a 1366×768 screen with a menu bar of height m gives
				// 1366 by (768 − m).
				if (screen.Frame.Height <= DefaultMinSize.Height)
				{
					minSize = new CGSize(screen.Frame.Width, DefaultMinSize.Height - NSApplication.SharedApplication.MainMenu.MenuBarHeight);
				}

				_actualMinSize = minSize;
			}

			MinSize = minSize;
			MaxSize = maxSize;
		}

		private void LogWindowFrame(string source)
		{
			var frame = Frame;
			LogWriter.WriteLine($"Window resized to {frame.Width}x{frame.Height}@({frame.X},{frame.Y}); {source}");
		}

		private void LogScreenFrames(string source)
		{
			var screens = new List<string>();

			// Sorting on the boolean puts the window's current screen first. The HiDPI tag
			// reflects the window's BackingScaleFactor.
			foreach (var screen in NSScreen.Screens.OrderByDescending(s => s == Screen))
			{
				var visibleFrame = screen.VisibleFrame;
				var frame = screen.Frame;
                screens.Add($"Screens: {frame.Width}x{frame.Height}@({frame.X},{frame.Y}):{visibleFrame.Width}x{visibleFrame.Height}@({visibleFrame.X},{visibleFrame.Y}){(BackingScaleFactor > 1 ? " HiDPI" : null)}; {source}");
			}

			LogWriter.WriteLine(string.Join("|", screens));
		}
    }
}
