/*
 * Links the settings modal to its view model. Smoothing period, workout text, cadence triggering,
 * interval sounds and beep volume are bound two-way to sliders and checkboxes, and one-way
 * bindings enable the controls that depend on other settings. Closing the modal window, or
 * pressing Close, runs the Save command, and Cancel runs the Cancel command. Both buttons then
 * remove the view model from the modal region through the presentation engine. Most subscriptions
 * are registered with the controller so they are disposed along with it.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Views;
using ElneTia.Mac.Writers;
using ElneTia.Tablet;

namespace ElneTia.Mac.ViewControllers {
    public class SettingsViewController : ViewController<SettingsView, SettingsViewModel> {
        MainWindow Window {
            get { return AppDelegate.MainWindowController.Window; }
        }

        protected override void ViewDidLoad() {
            base.ViewDidLoad();

            this.OneWayBind(ViewModel, vm => vm.Version, vc => vc.View.Header.VersionNumber.StringValue).RegisterWith(this);

            // Rewrites the label on every change, so a period of 3 reads "3 Seconds"; the value is
            // inserted as is, without formatting.
            this.WhenAnyValue(vc => vc.ViewModel.PowerSmoothingPeriod)
                .Subscribe(val => View.Inputs.PowerSmoothingSetting.Label.StringValue = $"{val} Seconds").RegisterWith(this);

            // Set up bindings
            this.Bind(ViewModel, vm => vm.PowerSmoothingPeriod, vc => vc.View.Inputs.PowerSmoothingSlider.Value).RegisterWith(this);
            // Besides this two-way binding, an Activated handler below also copies the checkbox
            // state into IsWorkoutTextShown when the user clicks it.
            this.Bind(ViewModel, vm => vm.IsWorkoutTextShown, vc => vc.View.Inputs.InstructionalTextCheckbox.Checked).RegisterWith(this);
            this.Bind(ViewModel, vm => vm.IsCadenceTriggeringPermitted, vc => vc.View.Inputs.PedalToPlayCheckbox.Checked).RegisterWith(this);
            this.Bind(ViewModel, vm => vm.IsIntervalSoundEnabled, vc => vc.View.Inputs.EnableSoundCheckbox.Checked).RegisterWith(this);
            this.Bind(ViewModel, vm => vm.IsWorkoutTextSoundEnabled, vc => vc.View.Inputs.EnableWorkoutTextSoundCheckbox.Checked).RegisterWith(this);
            // The workout-text sound checkbox is enabled only while workout text is shown, so it
            // follows the instructional-text checkbox.
            this.OneWayBind(ViewModel, vm => vm.IsWorkoutTextShown, vc => vc.View.Inputs.EnableWorkoutTextSoundCheckbox.Enabled).RegisterWith(this);
            this.Bind(ViewModel, vm => vm.IntervalBeepVolume, vc => vc.View.Inputs.BeepVolumeSlider.Value).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsWorkoutSoundVolumeSelectorEnabled, vc => vc.View.Inputs.BeepVolumeSlider.Enabled);
            
            // Handle modal window closing
            this.WhenAnyObservable(vc => vc.Window.ModalClosing).ObserveOn(RxApp.TaskpoolScheduler).Subscribe(a => ViewModel?.Save.ExecuteCommand()).RegisterWith(this);

            // Handle InstructionalTextCheckbox activated
            Observable.FromEventPattern(
                ev => View.Inputs.InstructionalTextCheckbox.Activated += ev,
                ev => View.Inputs.InstructionalTextCheckbox.Activated -= ev).Subscribe(_ => { ViewModel.IsWorkoutTextShown = View.Inputs.InstructionalTextCheckbox.Checked; }).RegisterWith(this);

            // Handle Close button clicked
            Observable.FromEventPattern(
                ev => View.Footer.CloseButton.Activated += ev,
                ev => View.Footer.CloseButton.Activated -= ev).Subscribe(_ => {
                           // Save runs before the view model leaves the modal region, and here it
                           // runs on the thread that raised the click, unlike the window-closing
                           // path.
                           ViewModel.Save.ExecuteCommand();
                           ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
                       })
                .RegisterWith(this);

            // Handle Cancel button clicked
            Observable.FromEventPattern(
                ev => View.Footer.CancelButton.Activated += ev,
                ev => View.Footer.CancelButton.Activated -= ev).Subscribe(_ => {
                           // Cancel takes the place of Save, and the view model is then removed
                           // from the modal region exactly as in the Close handler.
                           ViewModel.Cancel.ExecuteCommand();
                           ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
                       })
                .RegisterWith(this);
        }
    }
}
