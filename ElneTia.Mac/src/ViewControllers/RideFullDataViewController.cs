/*
 * Connects a ride view model to a full-data ride view on macOS. Commands go to the overlay
 * buttons, and formatted metrics and power-bar values are bound one way into the view. Whenever
 * the play state, total time or any ramp-test flag changes, UpdateButtonOverlays passes them to
 * the static CalculateOverlaySettings. That method turns them into an OverlaySettings of hide
 * flags, which are then written onto the overlay. CalculateOverlaySettings reads no view or
 * instance state, so its button logic can be exercised on its own.
 */
using System;
using AppKit;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ReactiveUI;
using System.Reactive.Linq;
using ElneTia.Mac.Views;
using ElneTia.Client.Interfaces;
namespace ElneTia.Mac.ViewControllers
{
	public class RideFullDataViewController : ViewController<RideFullDataView, RideViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// play / pause buttons
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PlayButton)
				.RegisterWith(this);
			// All nine play, pause and resume variants invoke the same PlayPause command. Which
			// variant the user sees depends only on the hidden flags later set by
			// CalculateOverlaySettings, not on the command.
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PauseButton)
				.RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.ResumeButton)
				.RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PlayTestButton)
				.RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PauseTestButton)
				.RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.ResumeTestButton)
				.RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PlayCooldownButton)
				.RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PauseCooldownButton)
				.RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.ResumeCooldownButton)
				.RegisterWith(this);

			// Ending the workout is the only overlay action with its own command.
			this.BindCommand(ViewModel, vm => vm.EndWorkout, vc => vc.View.PlayPauseOverlay.EndButton)
				.RegisterWith(this);

			// Combines five view-model values so that a change to any of them recomputes every
			// overlay flag together. The tuple is unpacked positionally, so its order must match
			// the UpdateButtonOverlays parameters.
			this.WhenAnyValue(
					vc => vc.ViewModel.State,
					vc => vc.ViewModel.TotalTime,
					vc => vc.ViewModel.IsRampTest,
					vc => vc.ViewModel.IsRampTestMainEffortFinished,
					vc => vc.ViewModel.IsInRampTestCooldown,
					(o, a, b, c, d) => Tuple.Create(o, a, b, c, d))
				.Subscribe(x => UpdateButtonOverlays(x.Item1, x.Item2, x.Item3, x.Item4, x.Item5))
				.RegisterWith(this);
			// Each metric arrives already formatted as a string from the view model, so these
			// bindings only copy text into the fields.
			this.OneWayBind(ViewModel, vm => vm.IntervalTimeRemainingFormatted, vc => vc.View.IntervalTimeView.StringValue)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.TotalTimeFormatted, vc => vc.View.TotalTimeView.StringValue)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.CurrentTargetPowerFormatted, vc => vc.View.TargetPowerView.StringValue)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.CurrentPowerFormatted, vc => vc.View.PowerView.StringValue)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.CurrentHeartRateFormatted, vc => vc.View.HeartRateView.StringValue)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.CurrentCadenceFormatted, vc => vc.View.CadenceView.StringValue)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, m => m.PowerViewModel.AveragePercentage, vc => vc.View.PowerBar.AveragePercentage)
				.RegisterWith(this);
			// The type arguments are spelled out because a converter is supplied. It passes the R,
			// G, B and A components of the client colour unchanged to NSColor.FromRgba.
			this.OneWayBind<RideViewModel, RideFullDataViewController, Client.Interfaces.Color, NSColor>(ViewModel, m => m.PowerViewModel.Color, vc => vc.View.PowerBar.BarColor, null, null, new DelegateBindingTypeConverter<Client.Interfaces.Color, NSColor>(c => NSColor.FromRgba(c.R, c.G, c.B, c.A)))
				.RegisterWith(this);
			this.OneWayBind(ViewModel, m => m.PowerViewModel.CurrentPercentage, vc => vc.View.PowerBar.CurrentPercentage)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, m => m.PowerViewModel.ShowAverage, vc => vc.View.PowerBar.ShowAverage)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, m => m.PowerViewModel.TargetPercentage, vc => vc.View.PowerBar.TargetPercentage)
				.RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.PedalToPlayLabelText, vc => vc.View.PlayPauseOverlay.PedalToPlayLabel.StringValue)
                    .RegisterWith(this);
            // The pedal hint is hidden whenever the view model reports that pedalling cannot start
            // playback.
            this.WhenAnyValue(vc => vc.ViewModel.CanPedalToPlay)
                .Subscribe(canPedalToPlay => View.PlayPauseOverlay.PedalToPlayLabel.Hidden = !canPedalToPlay)
                .RegisterWith(this);
            // This writes the same label text as the binding above. After each State change it
            // shows a fixed phrase chosen by whether the ride is Playing, until
            // PedalToPlayLabelText next changes.
            this.WhenAnyValue(vc => vc.ViewModel.State)
                .Subscribe(state => View.PlayPauseOverlay.PedalToPlayLabel.StringValue = state == PlayerState.Playing ? "or Brake to Pause" : "or Pedal to Play")
                .RegisterWith(this);
		}

        /// <summary>
        /// Updates the overlay buttons for the current state of the ride
        /// </summary>
        private void UpdateButtonOverlays(PlayerState state, TimeSpan totalTime, bool isRampTest, bool isRampTestMainEffortFinished, bool isInRampTestCooldown)
        {
            // State is passed by ref, so the local copy may be rewritten from Waiting to Stopped.
            // The mouse-over flag is read only when one of the combined values changes, not when
            // the mouse moves.
            var overlaySettings = CalculateOverlaySettings(ref state, totalTime, isRampTest, isRampTestMainEffortFinished, isInRampTestCooldown, View.IsMouseOver);

            View.PlayPauseOverlay.PlayButton.Hidden = overlaySettings.HidePlayButton;
            View.PlayPauseOverlay.PauseButton.Hidden = overlaySettings.HidePauseButton;
            View.PlayPauseOverlay.ResumeButton.Hidden = overlaySettings.HideResumeButton;
            View.PlayPauseOverlay.PlayTestButton.Hidden = overlaySettings.HidePlayTestButton;
            View.PlayPauseOverlay.PauseTestButton.Hidden = overlaySettings.HidePauseTestButton;
            View.PlayPauseOverlay.ResumeTestButton.Hidden = overlaySettings.HideResumeTestButton;
            View.PlayPauseOverlay.PlayCooldownButton.Hidden = overlaySettings.HidePlayCooldownButton;
            View.PlayPauseOverlay.PauseCooldownButton.Hidden = overlaySettings.HidePauseCooldownButton;
            View.PlayPauseOverlay.ResumeCooldownButton.Hidden = overlaySettings.HideResumeCooldownButton;
            View.PlayPauseOverlay.EndButton.Hidden = overlaySettings.HideEndButton;
            View.ForceOverlayVisible = overlaySettings.ForceOverlayVisible;

            // The overlay is only ever hidden here. When the flag is false, the overlay keeps
            // whatever visibility it already has.
            if (overlaySettings.HidePlayPauseOverlayImmediately)
            {
                View.PlayPauseOverlay.Hidden = true;
            }
        }

        /// <summary>
        /// Given the state of the ride, calculates which buttons should be visible.
        /// </summary>
        /// <param name="state">ride state</param>
        /// <param name="totalTime">The total time of the ride</param>
        /// <param name="isRampTest">Whether or not this is a ramp test</param>
        /// <param name="isRampTestMainEffortFinished">Whether the main effort of a ramp test is over</param>
        /// <param name="isInRampTestCooldown">Whether the user in the span between ramp test main efforts</param>
        /// <returns>The settings for the overlay buttons</returns>
        public static OverlaySettings CalculateOverlaySettings(ref PlayerState state, TimeSpan totalTime, bool isRampTest, bool isRampTestMainEffortFinished, bool isInRampTestCooldown, bool isMouseOverView)
        {
            // This is a special case related to RampTests that makes the UI logic much simpler.
            if (state == PlayerState.Waiting && totalTime.TotalSeconds > 0.0)
            {
                // A Waiting ride that already has elapsed time is treated as Stopped, so resume
                // buttons appear instead of play buttons. For example, a ramp test Waiting with 90
                // seconds elapsed, main effort finished and not in cooldown shows PlayCooldown.
                state = PlayerState.Stopped;
            }

            // Note: All the buttons can be in one of two mutually exclusive states, visible or hidden. Setting the HideX property to false
            // will make the button visible again.
            var overlaySettings = new OverlaySettings();

            //Not a ramp test
            overlaySettings.HidePlayButton = isRampTest || state != PlayerState.Waiting;
            // For a normal ride, each of Waiting, Playing and Stopped leaves exactly one of these
            // three buttons visible. Any other state hides all three.
            overlaySettings.HidePauseButton = isRampTest || state != PlayerState.Playing;
            overlaySettings.HideResumeButton = isRampTest || state != PlayerState.Stopped;

            //Ramp test
            overlaySettings.HidePlayCooldownButton = !isRampTest || !isRampTestMainEffortFinished || isInRampTestCooldown || state != PlayerState.Stopped;
            // Cooldown buttons belong to ramp tests whose main effort is over. The pause variant
            // ignores isInRampTestCooldown, so it shows whenever such a test is Playing.
            overlaySettings.HidePauseCooldownButton = !isRampTest || !isRampTestMainEffortFinished || state != PlayerState.Playing;
            // When Stopped after the main effort, the cooldown flag picks between PlayCooldown
            // (not yet in cooldown) and ResumeCooldown (in cooldown), so never both.
            overlaySettings.HideResumeCooldownButton = !isRampTest || !isRampTestMainEffortFinished || !isInRampTestCooldown || state != PlayerState.Stopped;

            // Test buttons mirror the normal-ride trio but apply only to ramp tests whose main
            // effort is still running.
            overlaySettings.HidePlayTestButton = !isRampTest || isRampTestMainEffortFinished || state != PlayerState.Waiting;
            overlaySettings.HidePauseTestButton = !isRampTest || isRampTestMainEffortFinished || state != PlayerState.Playing;
            overlaySettings.HideResumeTestButton = !isRampTest || isRampTestMainEffortFinished || state != PlayerState.Stopped;

            // End shows only when Stopped, and never during a ramp test's main effort. For
            // example, a ramp test stopped mid-effort keeps End hidden while ResumeTest shows.
            overlaySettings.HideEndButton = state != PlayerState.Stopped || ( isRampTest && !isRampTestMainEffortFinished );

            //Leave the container visible as long as it is not a Playing state
            overlaySettings.ForceOverlayVisible = state != PlayerState.Playing;

            // Hides the overlay at once when playback is running and the pointer is not over the
            // view, rather than leaving it displayed as the ride starts.
            overlaySettings.HidePlayPauseOverlayImmediately = state == PlayerState.Playing && !isMouseOverView; //This fixes an issue when the ride starts and the overlay shows

            return overlaySettings;
        }

        /// <summary>
        /// Holds one flag per overlay button plus two container flags. Every property defaults to
        /// false, meaning shown, so CalculateOverlaySettings assigns each one explicitly.
        /// </summary>
        public class OverlaySettings
        {
            public bool HideResumeButton { get; set; }
            public bool HideResumeCooldownButton { get; set; }
            public bool HideResumeTestButton { get; set; }
            public bool HidePauseButton { get; set; }
            public bool HidePauseCooldownButton { get; set; }
            public bool HidePauseTestButton { get; set; }
            public bool HidePlayButton { get; set; }
            public bool HidePlayCooldownButton { get; set; }
            public bool HidePlayTestButton { get; set; }
            public bool HideEndButton { get; set; }
            /// <summary>
            /// When true, the view keeps the overlay container visible. CalculateOverlaySettings
            /// sets it for every state except Playing.
            /// </summary>
            public bool ForceOverlayVisible { get; set; }
            public bool HidePlayPauseOverlayImmediately { get; set; }
        }
	}
}
