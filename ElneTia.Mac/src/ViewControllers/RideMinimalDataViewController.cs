/*
 * Drives the compact in-ride stats view from a RideViewModel. Overlay buttons are bound to
 * PlayPause or EndWorkout. Their visibility is recomputed whenever player state, total time or any
 * ramp-test flag changes. Formatted stats and power-bar values go to the view through one-way
 * bindings. The play/pause overlay's own visibility combines a hide request from the view with the
 * ramp-test overlay flag. A private subject also lets the button-visibility calculation hide the
 * overlay at once.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class RideMinimalDataViewController : ViewController<RideMinimalDataView, RideViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Overlay Button Bindings
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PlayButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PauseButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.ResumeButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PauseTestButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.PauseCooldownButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.PlayPauseOverlay.ResumeCooldownButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.EndWorkout, vc => vc.View.PlayPauseOverlay.EndButton)
                .RegisterWith(this);
            
            // Any change in these five values emits a new tuple and reruns UpdateButtonOverlays.
            // View.IsMouseOver is read inside that method and not observed, so a change in mouse
            // position alone does not trigger a recompute here.
            this.WhenAnyValue(
                    vc => vc.ViewModel.State,
                    vc => vc.ViewModel.TotalTime,
                    vc => vc.ViewModel.IsRampTest,
                    vc => vc.ViewModel.IsRampTestMainEffortFinished,
                    vc => vc.ViewModel.IsInRampTestCooldown,
                    (state, totalTime, isRampTest, isRampTestMainEffortFinished, isInRampTestCooldown) => 
                        Tuple.Create(state, totalTime, isRampTest, isRampTestMainEffortFinished, isInRampTestCooldown))
                .Subscribe(x => UpdateButtonOverlays(x.Item1, x.Item2, x.Item3, x.Item4, x.Item5))
                .RegisterWith(this);
            
            // Stats Bindings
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
            
            // Power graph bindings

            this.OneWayBind(ViewModel, m => m.PowerViewModel.AveragePercentage, vc => vc.View.PowerBar.AveragePercentage)
                .RegisterWith(this);

            // The view model exposes its own Color type, so this converter builds an NSColor from
            // its R, G, B and A components as given.
            this.OneWayBind(ViewModel, m => m.PowerViewModel.Color,
                    vc => vc.View.PowerBar.BarColor,
                    vmToViewConverterOverride: new DelegateBindingTypeConverter<Color, NSColor>(c => NSColor.FromRgba(c.R, c.G, c.B, c.A)))
                .RegisterWith(this);

            this.OneWayBind(ViewModel, m => m.PowerViewModel.CurrentPercentage, vc => vc.View.PowerBar.CurrentPercentage)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, m => m.PowerViewModel.ShowAverage, vc => vc.View.PowerBar.ShowAverage)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, m => m.PowerViewModel.TargetPercentage, vc => vc.View.PowerBar.TargetPercentage)
                .RegisterWith(this);

            // StartWith seeds both sources with false so CombineLatest can emit before either has
            // produced a value. The overlay is then visible only when neither the view nor the
            // ramp-test overlay asks to hide it. For example, rampTestOverlayVisible = true gives
            // false, so the overlay is hidden. A merged hide request forces false until either
            // combined source emits again.
            this.WhenAnyObservable(vc => vc.View.PlayPauseButtonHiddenRequested)
                .StartWith(default(bool))
                .CombineLatest(
                    this.WhenAnyValue(vc => vc.ViewModel.IsRampTestOverlayVisible).StartWith(default(bool)),
                    (viewRequestsPlayPauseHidden, rampTestOverlayVisible) => !rampTestOverlayVisible && !viewRequestsPlayPauseHidden)
                .Merge(_hidePlayPauseOverlayRequested.Select(_ => false))
                .Subscribe(isVisible => { View.PlayPauseOverlay.Hidden = !isVisible; })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.CanPedalToPlay)
                .Subscribe(canPedalToPlay => { View.PlayPauseOverlay.PedalToPlayLabel.Hidden = !canPedalToPlay; })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.State)
                .Subscribe(state =>
                {
                    // The label text follows the player state. While playing it offers coasting to
                    // pause, and in any other state it offers pedalling to play.
                    View.PlayPauseOverlay.PedalToPlayLabel.StringValue = (state == PlayerState.Playing) ? "or Coast to Pause" : "or Pedal to Play";
                })
                .RegisterWith(this);
        }
        
        private void UpdateButtonOverlays(PlayerState state, TimeSpan totalTime, bool isRampTest, bool isRampTestMainEffortFinished, bool isInRampTestCooldown)
        {
            // Button visibility comes from the static calculation on RideFullDataViewController.
            // The current mouse-over state is passed in as a snapshot.
            var overlaySettings = RideFullDataViewController.CalculateOverlaySettings(ref state, totalTime, isRampTest, isRampTestMainEffortFinished, isInRampTestCooldown, View.IsMouseOver);

            View.PlayPauseOverlay.PlayButton.Hidden = overlaySettings.HidePlayButton;
            View.PlayPauseOverlay.PauseButton.Hidden = overlaySettings.HidePauseButton;
            View.PlayPauseOverlay.ResumeButton.Hidden = overlaySettings.HideResumeButton;
            
            // Ramp Tests Buttons
            View.PlayPauseOverlay.PauseTestButton.Hidden = overlaySettings.HidePauseTestButton;
            View.PlayPauseOverlay.PauseCooldownButton.Hidden = overlaySettings.HidePauseCooldownButton;
            View.PlayPauseOverlay.ResumeCooldownButton.Hidden = overlaySettings.HideResumeCooldownButton;
            View.PlayPauseOverlay.EndButton.Hidden = overlaySettings.HideEndButton;

            // The calculation can force the overlay to stay shown, for example in states where a
            // button must remain reachable.
            View.ForceOverlayVisible = overlaySettings.ForceOverlayVisible;
            
            // This emits into the visibility pipeline set up in ViewDidLoad, which hides the
            // overlay without waiting for the view's own hide request.
            if (overlaySettings.HidePlayPauseOverlayImmediately)
            {
                _hidePlayPauseOverlayRequested.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// This is a field initializer, so the subject already exists when ViewDidLoad merges it
        /// into the visibility pipeline. That holds even though the field is declared below its
        /// first use.
        /// </summary>
        private readonly Subject<Unit> _hidePlayPauseOverlayRequested = new Subject<Unit>();
    }
}
