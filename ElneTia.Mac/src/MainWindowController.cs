/*
 * Controls the main window: on load it initializes the window and ties the shell view model's fade
 * commands to its IsVisible flag. It also forwards ride view shown/hidden events to the window.
 * CloseRide pauses the ride and, in its finally block, removes any RideViewModel from the Ride
 * region. It then reactivates Main when the Ride region is empty and the app state is Normal.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Mac
{
	public partial class MainWindowController : NSWindowController
	{
		private IPresentationEngine _presentationEngine;

		public MainWindowController(IntPtr handle) : base(handle)
		{
		}

		[Export("initWithCoder:")]
		public MainWindowController(NSCoder coder) : base(coder)
		{
		}

		public MainWindowController() : base("MainWindow")
		{
		}

		public IAccessor Accessor => AppDelegate.Accessor;

		public IPresentationEngine PresentationEngine => _presentationEngine ?? (_presentationEngine = Accessor.Get<IPresentationEngine>());

		private ShellViewModel _viewModel;
		public ShellViewModel ViewModel => _viewModel ?? (_viewModel = Accessor.Get<ShellViewModel>());

		/// <summary>
		/// Assumes the nib's window is a MainWindow; the cast throws otherwise.
		/// </summary>
		public new MainWindow Window => (MainWindow) base.Window;

		public void OnRideViewHidden()
		{
			Window.OnRideViewHidden();
		}

		public void OnRideViewShown()
		{
			Window.OnRideViewShown();
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			// Cocoa saves and restores the window frame under this name.
			WindowFrameAutosaveName = "ElneTiaMainWindow";
		}

		public override void WindowDidLoad()
		{
			base.WindowDidLoad();

			// Runs before the fade subscriptions, so the window's regions and subscriptions exist
			// first.
			Window.OnWindowLoaded();

			// IsVisible is set 0.1 seconds after the fade command starts executing.
			ViewModel.FadeIn.IsExecuting.Where(x => x)
				.Delay(TimeSpan.FromSeconds(0.1))
				.Subscribe(_ => ViewModel.IsVisible = true);

			ViewModel.FadeOut.IsExecuting.Where(x => x)
				.Delay(TimeSpan.FromSeconds(0.1))
				.Subscribe(_ => ViewModel.IsVisible = false);
		}

        /// <summary>
		/// Called to close a ride.  This will be a no-op if there is no open ride.
		/// </summary>
		public void CloseRide(RideModel rideModel, bool isProgrammatic = true)
		{
			if (rideModel == null)
				return;

			// The player is paused only when it is running or counting down.
			if (rideModel.Player.IsRunning || rideModel.Player.IsCountingDown)
			{
				rideModel.Player.Pause();
			}

			rideModel.IsClosing = true;

			try
			{
				Accessor.Get<IFileLogger>().WriteLine("HandleClose [AppFlow] - Closing ride", GetType().Name);

				rideModel.Player.AllowAutoStart = false;
				// If the window holds this same ShellViewModel, its IsMinimal subscription
				// restores the normal frame.
				ViewModel.IsMinimal = false;

				// Only a user-initiated close of a ride that has not started calls
				// CloseCurrentPlayer, and that call is not awaited.
				if (!isProgrammatic && !rideModel.Player.IsStarted)
				{
					Accessor.Get<IRideService>().CloseCurrentPlayer()
						.DoNotAwait();
				}
			}
			catch (Exception exception)
			{
				// Errors are logged and swallowed, so the finally cleanup still runs.
				Accessor.Get<IFileLogger>().WriteLine($"Error closing ride: {exception.Message}", GetType().Name);
				Accessor.Get<IFileLogger>().WriteLine(exception.StackTrace, GetType().Name);
			}
			finally
			{
				rideModel.IsClosing = false;

				// Clean up the RideView from the application if we have a RideViewModel registered.
				// This general cleanup must ALWAYS happen when closing a ride, so the pieces that make the Title Bar functional are unloaded
				var rideViewModel = PresentationEngine.ItemsInRegion(RegionNames.Ride).FirstOrDefault(x => x is RideViewModel);
				if (rideViewModel != null)
				{
					PresentationEngine.Remove(RegionNames.Ride, rideViewModel);
				}

				// Main's containers are activated only when the app state is Normal and the Ride
				// region holds no items.
				if (ViewModel.AppState == AppState.Normal && !PresentationEngine.ItemsInRegion(RegionNames.Ride).Any())
				{
					PresentationEngine.ActivateRegionContainers(RegionNames.Main);
				}
			}
		}
	}
}
