/*
 * Connects a ride screen's controls to its ride view model with ReactiveUI bindings and Rx
 * subscriptions. Each view-model change is handed on to the embedded extend-interval controller.
 * The bindings are created when the view loads, and each one is registered with the controller for
 * disposal. View-model values flow into controls. User edits flow back as view-model writes,
 * either throttled (volume, resistance, standard level) or translated (mode buttons, aspect
 * buttons, trainer-mode list). When the Close command runs, the trainer-mode pickers are
 * collapsed.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.Views;
using ElneTia.Shared.Services.Interfaces.Enums;
using ReactiveUI;
using ReactiveUI.Legacy;
using Splat;

namespace ElneTia.Mac.ViewControllers
{
    /// <summary>
    /// A view controller for a RideControlView that shows ride state from a RideViewModel and sends
    /// user input back to it.
    /// </summary>
    public class RideControlViewController : ViewController<RideControlView, RideViewModel>
    {
        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            // The child controller receives the same view model instance, so its bindings follow
            // the same ride.
            View.ExtendIntervalViewController.ViewModel = ViewModel;
        }

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // This is a two-way binding, so stepper changes write Intensity and Intensity changes
            // move the stepper.
            this.Bind(ViewModel, vm => vm.Intensity, vc => vc.View.IntensityStepper.Value)
                .RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.NavigateToDevices, vc => vc.View.ConnectedDevices)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.IsVideo, vc => vc.View.ModeControls.IsVideo)
                .RegisterWith(this);
            
            // The whole icon strip is shown when any device is available; the lines below toggle
            // each device icon separately.
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsAnythingAvailable, vc => vc.View.ConnectedDevices.ShowIcons)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsTrainerConnected, vc => vc.View.ConnectedDevices.Icons.ShowTrainerIcon)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsCadenceConnected, vc => vc.View.ConnectedDevices.Icons.ShowCadenceIcon)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsHeartRateConnected, vc => vc.View.ConnectedDevices.Icons.ShowHeartRateIcon)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsPowerConnected, vc => vc.View.ConnectedDevices.Icons.ShowPowerMeterIcon)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsSpeedCadenceConnected, vc => vc.View.ConnectedDevices.Icons.ShowSpeedCadenceIcon)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DevicesViewModel.IsSpeedConnected, vc => vc.View.ConnectedDevices.Icons.ShowSpeedSensorIcon)
                .RegisterWith(this);
            
            // The stepper is disabled whenever the view model disallows intensity changes.
            this.OneWayBind(ViewModel, vm => vm.IsChangingIntensityAllowed, vc => vc.View.IntensityStepper.Enabled)
                .RegisterWith(this);
            
            // The extend-interval view's Hidden flag takes IsFullMode directly, so it is hidden
            // when the value is true.
            this.OneWayBind(ViewModel, vm => vm.IsFullMode, vc => vc.View.ExtendIntervalView.Hidden)
                .RegisterWith(this);

            // Pushes the view model's volume into the volume control, cast to float.
            this.WhenAnyValue(vc => vc.ViewModel.VideoVolume)
                .Subscribe(volume => View.VideoPlayerControls.VolumeControl.Percentage = (float)volume)
                .RegisterWith(this);

            // The reverse direction is throttled for 50 ms on the main scheduler. During a drag
            // that emits 0.2, 0.3 and 0.4 within 30 ms, only 0.4 is written once the control has
            // been idle for 50 ms.
            this.WhenAnyValue(vc => vc.View.VideoPlayerControls.VolumeControl.Percentage)
                .Throttle(TimeSpan.FromMilliseconds(50), RxApp.MainThreadScheduler)
                .Subscribe(volume => ViewModel.VideoVolume = volume)
                .RegisterWith(this);

            // The two aspect buttons only set the flag; their visual state is driven from the flag
            // below.
            Observable.FromEventPattern(
                    h => View.VideoPlayerControls.NormalModeButton.Activated += h,
                    h => View.VideoPlayerControls.NormalModeButton.Activated -= h)
                .Subscribe(_ => ViewModel.IsVideoAspectRatioWide = false)
                .RegisterWith(this);

            Observable.FromEventPattern(
                    h => View.VideoPlayerControls.StretchModeButton.Activated += h,
                    h => View.VideoPlayerControls.StretchModeButton.Activated -= h)
                .Subscribe(_ => ViewModel.IsVideoAspectRatioWide = true)
                .RegisterWith(this);

            // Exactly one button is shown as Selected: when isWide is true, Stretch is selected
            // and Normal is normal, and the reverse when it is false.
            this.WhenAnyValue(vc => vc.ViewModel.IsVideoAspectRatioWide)
                .Subscribe(isWide =>
                {
                    View.VideoPlayerControls.NormalModeButton.ControlState = isWide
                        ? ElneTia.Mac.Controls.Common.ControlState.Normal
                        : ElneTia.Mac.Controls.Common.ControlState.Selected;
                    View.VideoPlayerControls.StretchModeButton.ControlState = isWide
                        ? ElneTia.Mac.Controls.Common.ControlState.Selected
                        : ElneTia.Mac.Controls.Common.ControlState.Normal;
                })
                .RegisterWith(this);

            // Rebuilds the mode list whenever the supported set changes, and hides the whole
            // trainer panel for a null or empty set.
            this.WhenAnyValue(vc => vc.ViewModel.SupportedTrainerModes)
                .Subscribe(modes =>
                {
                    var supportsTrainerModes = modes != null && modes.Any();

                    View.TrainerModeControls.Hidden = !supportsTrainerModes;

                    // Clearing first keeps modes from a previous set out of the list, including
                    // when the panel is being hidden.
                    View.TrainerModeControls.ModeSelectList.RemoveAllItems();
                    if (supportsTrainerModes)
                    {
                        // Items use enum names, matching the string converters below. The current
                        // mode is passed as the selection, and ViewModel?. tolerates a missing
                        // view model.
                        View.TrainerModeControls.ModeSelectList.AddItems(modes.Select(x => x.ToString()),
                            ViewModel?.CurrentTrainerMode.ToString());
                    }
                })
                .RegisterWith(this);

            // This and the next subscription leave at most one level control visible, and any
            // other mode hides both.
            this.WhenAnyValue(vc => vc.ViewModel.CurrentTrainerMode)
                .Subscribe(mode => View.TrainerModeControls.ResistanceControl.Hidden = mode != TrainerMode.Resistance)
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.CurrentTrainerMode)
                .Subscribe(mode => View.TrainerModeControls.StandardLevelControl.Hidden = mode != TrainerMode.StandardLevel)
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.CurrentResistanceLevel)
                .Subscribe(l => View.TrainerModeControls.ResistanceControl.Value = l)
                .RegisterWith(this);

            // Throttled by 100 ms so that only the settled resistance value reaches the view
            // model.
            this.WhenAnyValue(vc => vc.View.TrainerModeControls.ResistanceControl.Value)
                .Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
                .Subscribe(l => ViewModel.CurrentResistanceLevel = l)
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.CurrentStandardLevel)
                .Subscribe(l => View.TrainerModeControls.StandardLevelControl.Value = (int)l)
                .RegisterWith(this);

            // The control's int is cast straight to StandardLevel, mirroring the int cast used
            // when pushing the value in.
            this.WhenAnyValue(vc => vc.View.TrainerModeControls.StandardLevelControl.Value)
                .Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
                .Subscribe(l => ViewModel.CurrentStandardLevel = (StandardLevel)l)
                .RegisterWith(this);

            var trainerModeToString = new DelegateBindingTypeConverter<TrainerMode, string>(x => x.ToString());
            // A null or empty selection maps to default(TrainerMode). Other strings go through
            // Enum.Parse, which throws for any text that is not a TrainerMode name.
            var stringToTrainerMode = new DelegateBindingTypeConverter<string, TrainerMode>(x => string.IsNullOrEmpty(x) ? default(TrainerMode) : (TrainerMode)Enum.Parse(typeof(TrainerMode), x));

            // This two-way binding of the selected list item uses the converters above in each
            // direction.
            this.Bind(ViewModel, vm => vm.CurrentTrainerMode, vc => vc.View.TrainerModeControls.ModeSelectList.SelectedItem, null, trainerModeToString, stringToTrainerMode)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.State, vc => vc.View.CloseButton.PlayerState)
                .RegisterWith(this);

            // Each mode button asks the view model to switch modes through SetMode, rather than
            // setting Mode directly.
            Observable.FromEventPattern(
                    h => View.ModeControls.WindowModeButton.Activated += h,
                    h => View.ModeControls.WindowModeButton.Activated -= h)
                .Subscribe(_ => ViewModel.SetMode(RideViewMode.FullWindow))
                .RegisterWith(this);

            Observable.FromEventPattern(
                    h => View.ModeControls.MinimalModeButton.Activated += h,
                    h => View.ModeControls.MinimalModeButton.Activated -= h)
                .Subscribe(_ => ViewModel.SetMode(RideViewMode.Minimal))
                .RegisterWith(this);

            Observable.FromEventPattern(
                    h => View.ModeControls.VideoModeButton.Activated += h,
                    h => View.ModeControls.VideoModeButton.Activated -= h)
                .Subscribe(_ => ViewModel.SetMode(RideViewMode.Video))
                .RegisterWith(this);

            // Keeps the shell view model's IsMinimal true only while the ride is in Minimal mode.
            this.WhenAnyValue(vc => vc.ViewModel.Mode)
                .Subscribe(mode => ViewModel.Accessor.Get<ShellViewModel>().IsMinimal = mode == RideViewMode.Minimal)
                .RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.Close, vc => vc.View.CloseButton)
                .RegisterWith(this);

            // WhenAnyObservable follows the Close command on the current view model, so OnClose
            // runs after each execution.
            this.WhenAnyObservable(vc => vc.ViewModel.Close)
                .Subscribe(_ => OnClose())
                .RegisterWith(this);
        }

        /// <summary>
        /// Resets the open state of the trainer-mode list and both level controls as the ride
        /// closes.
        /// </summary>
        private void OnClose()
        {
            View.TrainerModeControls.ModeSelectList.Toggle(false, true);
            View.TrainerModeControls.ResistanceControl.ToggleOpenClosed(true);
            View.TrainerModeControls.StandardLevelControl.ToggleOpenClosed(true);
        }
    }
}
