/*
 * Connects a virtual power device settings panel to its view model through ReactiveUI bindings.
 * The enable checkbox decides whether the input area shows. Three pop-up lists (trainer
 * manufacturer, model and resistance level) are filled from view model collections, and the chosen
 * name is mapped back to a Trainer by looking it up in the matching collection. The footer buttons
 * save or cancel and then remove the view model from the modal region, and closing the main
 * window's modal also saves. Every subscription is passed to RegisterWith on the controller.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Extensions;
using ElneTia.Mac.Views;
using ReactiveUI;

namespace ElneTia.Mac.ViewControllers
{
    public class VirtualPowerDeviceViewController : ViewController<VirtualPowerDeviceView, VirtualPowerDeviceViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.Bind(ViewModel, vm => vm.IsEnabled, vc => vc.View.EnableView.Checkbox.Checked)
                .RegisterWith(this);

            // The inverting converter hides the input area whenever IsEnabled is false.
            this.OneWayBind(ViewModel, vm => vm.IsEnabled, vc => vc.View.InputView.Hidden, vmToViewConverterOverride: new DelegateBindingTypeConverter<bool, bool>(x => !x))
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.TrainerManufacturers)
                .Where(x => x != null)
                .Subscribe(x => View.InputView.ManufacturerInput.Items = x.Select(m => m.Name).ToArray())
                .RegisterWith(this);

            // Empty model lists are filtered out, so an empty collection leaves the previously
            // shown models in place.
            this.WhenAnyValue(vc => vc.ViewModel.TrainerModels)
                .Where(x => x != null && x.Any())
                .Subscribe(x => View.InputView.ModelInput.Items = x.Select(m => m.Name).ToArray())
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.TrainerResistanceLevels)
                .Where(x => x != null)
                .Subscribe(x =>
                {
                    var hasResistanceLevels = x.Any();
                    View.InputView.ResistanceInput.Hidden = !hasResistanceLevels;
                    View.InputView.ResistanceLabel.Hidden = !hasResistanceLevels;

                    // With no levels, x is empty, so the else branch assigns an empty array and
                    // clears any leftover resistance items.
                    if (hasResistanceLevels)
                        View.InputView.ResistanceInput.Items = x.Select(r => r.Name).ToArray();
                    else if (View.InputView.ResistanceInput.Items.Any())
                        View.InputView.ResistanceInput.Items = x.Select(_ => String.Empty).ToArray();
                })
                .RegisterWith(this);

            // One converter serves all three selections: a null Trainer shows as an empty string
            // instead of failing.
            var getManufacturerName = new DelegateBindingTypeConverter<Trainer, string>(x => x != null ? x.Name : String.Empty);

            // The lookup runs against the collection current at conversion time. With duplicate
            // names the first match wins, and an unknown name gives null.
            var trainerManufacturerConverter = new DelegateBindingTypeConverter<string, Trainer>(
                x => ViewModel.TrainerManufacturers.FirstOrDefault(t => t.Name == x));

            var trainerModelConverter = new DelegateBindingTypeConverter<string, Trainer>(
                x => ViewModel.TrainerModels.FirstOrDefault(t => t.Name == x));

            var trainerResistanceLevelConverter = new DelegateBindingTypeConverter<string, Trainer>(
                x => ViewModel.TrainerResistanceLevels.FirstOrDefault(t => t.Name == x));

            this.Bind(ViewModel,
                vm => vm.TrainerManufacturer,
                vc => vc.View.InputView.ManufacturerInput.SelectedItem, vmToViewConverterOverride: getManufacturerName, viewToVMConverterOverride: trainerManufacturerConverter)
                .RegisterWith(this);

            this.Bind(ViewModel,
                vm => vm.TrainerModel,
                vc => vc.View.InputView.ModelInput.SelectedItem, vmToViewConverterOverride: getManufacturerName, viewToVMConverterOverride: trainerModelConverter)
                .RegisterWith(this);

            this.Bind(ViewModel,
                vm => vm.TrainerResistanceLevel,
                vc => vc.View.InputView.ResistanceInput.SelectedItem, vmToViewConverterOverride: getManufacturerName, viewToVMConverterOverride: trainerResistanceLevelConverter)
                .RegisterWith(this);

            // The chained assignment hides both the model label and the model input until a
            // manufacturer is chosen.
            this.WhenAnyValue(vc => vc.ViewModel.TrainerManufacturer)
                .Subscribe(
                    _ =>
                        View.InputView.ModelLabel.Hidden =
                            View.InputView.ModelInput.Hidden = ViewModel.TrainerManufacturer == null)
                .RegisterWith(this);

            // Saving runs on the main thread, and the null-conditional skips it if the view model
            // is already gone.
            AppDelegate.MainWindowController.Window.ModalClosing
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(a => ViewModel?.Save.ExecuteCommand())
                .RegisterWith(this);

            Observable.FromEventPattern(ev => View.Footer.CloseButton.Activated += ev, ev => View.Footer.CloseButton.Activated -= ev)
                .Subscribe(_ =>
                {
                    // Saving comes before removal so the command still runs against the view model
                    // while it is presented.
                    ViewModel.Save.ExecuteCommand();

                    ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
                })
                .RegisterWith(this);

            Observable.FromEventPattern(ev => View.Footer.CancelButton.Activated += ev, ev => View.Footer.CancelButton.Activated -= ev)
                .Subscribe(_ =>
                {
                    ViewModel.Cancel.ExecuteCommand();

                    // After cancelling, a device that ends up disabled also loses its model list,
                    // so a stale list is not shown next time.
                    if (!ViewModel.IsEnabled)
                        View.InputView.ModelInput.Items = new string[] { };

                    ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
                })
                .RegisterWith(this);
        }
    }
}
