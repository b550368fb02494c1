/*
 * Wires a device detail modal to its view model through ReactiveUI bindings that are all set up
 * once in ViewDidLoad. Most data flows one way, from formatted readings, capability flags and
 * calibration text on the view model into labels and Hidden flags, usually through small bool
 * converters. Two-way binds carry trainer mode, resistance, level, cadence-only, power match and
 * offset choices back to the view model. Button and text-editing events become observables that
 * run commands or change view-model properties. Closing and forgetting both remove the view model
 * from the modal region of the presentation engine.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Extensions;
using ElneTia.Mac.Views;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Mac.ViewControllers
{
	public class DeviceViewController : ViewController<DeviceView, DeviceViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// forget
			this.BindCommand(ViewModel, vm => vm.Forget, vc => vc.View.Footer.ForgetDeviceButton)
				.RegisterWith(this);

			// close
			Observable
				.FromEventPattern(ev => View.Footer.CloseButton.Activated += ev, ev => View.Footer.CloseButton.Activated -= ev)
				.Subscribe(_ => ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel))
				.RegisterWith(this);

			// Forget's results also trigger removal from the modal region, so a completed forget
			// closes the dialog just as the close button does.
			this.WhenAnyObservable(vc => vc.ViewModel.Forget)
				.Subscribe(_ => ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel))
				.RegisterWith(this);

			// device type and network type
			this.OneWayBind(ViewModel, vm => vm.SensorTypeFormatted, vc => vc.View.Header.DeviceType.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.NetworkTypeFormatted, vc => vc.View.Header.NetworkType.StringValue).RegisterWith(this);

			// name and friendly id
			this.OneWayBind(ViewModel, vm => vm.Name, vc => vc.View.Content.Name.Input.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.FriendlyId, vc => vc.View.Header.FriendlyId.StringValue).RegisterWith(this);

			// signal strength and battery
			var convertBool = new DelegateBindingTypeConverter<bool, bool>(x => x);
			var convertNotBool = new DelegateBindingTypeConverter<bool, bool>(x => !x);
			// A null or empty SupportedModes array gives true, which hides the whole trainer-mode
			// section.
			var convertModesNullOrEmpty = new DelegateBindingTypeConverter<TrainerMode[], bool>(modes => modes == null || !modes.Any());
			var convertModeNotResistance = new DelegateBindingTypeConverter<TrainerMode, bool>(x => x != TrainerMode.Resistance);
			var convertModeNotStandardLevel = new DelegateBindingTypeConverter<TrainerMode, bool>(x => x != TrainerMode.StandardLevel);
			// Used on labels that should vanish when their text is missing. Its mirror converter
			// hides "no data" placeholders once text exists.
			var convertStrNullOrEmpty = new DelegateBindingTypeConverter<string, bool>(text => string.IsNullOrEmpty(text));
			var convertStrNotNullOrEmpty = new DelegateBindingTypeConverter<string, bool>(text => !string.IsNullOrEmpty(text));

			this.OneWayBind(ViewModel, vm => vm.HasLowBattery, vc => vc.View.Header.LowBatteryWarning.Hidden, null, null, convertNotBool).RegisterWith(this);

			// hr, cadence, speed, power
			this.OneWayBind(ViewModel, vm => vm.HeartRateFormatted, vc => vc.View.SubHeader.HeartRate.Value.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ProvidesHeartRateData, vc => vc.View.SubHeader.HeartRateHidden, null, null, convertNotBool).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.CadenceFormatted, vc => vc.View.SubHeader.Cadence.Value.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ProvidesCadenceData, vc => vc.View.SubHeader.CadenceHidden, null, null, convertNotBool).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.SpeedFormatted, vc => vc.View.SubHeader.Speed.Value.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.SpeedUnits, vc => vc.View.SubHeader.Speed.Label.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ProvidesSpeedData, vc => vc.View.SubHeader.SpeedHidden, null, null, convertNotBool).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.PowerFormatted, vc => vc.View.SubHeader.Power.Value.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ProvidesPowerData, vc => vc.View.SubHeader.PowerHidden, null, null, convertNotBool).RegisterWith(this);

			// signal strength
			this.WhenAnyValue(vc => vc.ViewModel.SignalStrength)
				.SubscribeOn(RxApp.MainThreadScheduler)
				.Subscribe(ss =>
				{
					// The flag is written only when it disagrees with the reading: a value present
					// while the image is hidden, or no value while it is shown. Otherwise the
					// assignment is skipped.
					if (ss.HasValue == View.SubHeader.SignalStrengthImageHidden)
					{
						View.SubHeader.SignalStrengthImageHidden = !ss.HasValue;
					}

					// A null reading leaves the last strength on the image, which is now hidden.
					if (ss.HasValue)
					{
						View.SubHeader.SignalStrengthImage.SignalStrength = ss.Value;
					}
				});

			// These three values drive Hidden flags on trainer and calibration sections, so any
			// change to them forces a fresh layout of the view.
			this.WhenAnyValue(
				vc => vc.ViewModel.SupportedModes,
				vc => vc.ViewModel.CurrentTrainerMode,
				vc => vc.ViewModel.UpdatedText)
				.SubscribeOn(RxApp.MainThreadScheduler)
				.Subscribe(_ => View.Layout())
				.RegisterWith(this);

			// trainer control
			this.OneWayBind(ViewModel, vm => vm.SupportedModes, vc => vc.View.Content.TrainerModeViewHidden, null, null, convertModesNullOrEmpty).RegisterWith(this);
			// Null mode lists are skipped. The popup items are the enum names, which gives the
			// selected item below something to match against.
			this.WhenAnyValue(vc => vc.ViewModel.SupportedModes)
				.Where(x => x != null)
				.Subscribe(x =>
				{
					View.Content.TrainerModeView.Mode.Input.Items = x.Select(m => m.ToString()).ToArray();
				})
				.RegisterWith(this);
			// Two-way, so choosing a popup item writes CurrentTrainerMode back, and the Hidden
			// binds below then react to the new mode.
			this.Bind(ViewModel, vm => vm.CurrentTrainerMode, vc => vc.View.Content.TrainerModeView.Mode.Input.SelectedItem).RegisterWith(this);

			// Resistance is visible only in Resistance mode.
			this.OneWayBind(ViewModel, vm => vm.CurrentTrainerMode, vc => vc.View.Content.TrainerModeView.Resistance.Hidden, null, null, convertModeNotResistance).RegisterWith(this);
			this.Bind(ViewModel, vm => vm.CurrentResistanceLevel, vc => vc.View.Content.TrainerModeView.Resistance.Input.Value).RegisterWith(this);

			// The level control is visible only in StandardLevel mode.
			this.OneWayBind(ViewModel, vm => vm.CurrentTrainerMode, vc => vc.View.Content.TrainerModeView.Level.Hidden, null, null, convertModeNotStandardLevel).RegisterWith(this);
			// The level input works in int. The enum is cast in both directions, so a level whose
			// underlying value is 2 shows as 2, and an input of 2 becomes that level again.
			this.Bind(
				ViewModel,
				vm => vm.CurrentStandardLevel,
				vc => vc.View.Content.TrainerModeView.Level.Input.Value,
				null,
				new DelegateBindingTypeConverter<StandardLevel, int>(sl => (int)sl),
				new DelegateBindingTypeConverter<int, StandardLevel>(d => (StandardLevel)d)
			).RegisterWith(this);

			// trainer calibration
			this.OneWayBind(ViewModel, vm => vm.IsSpindownCalibratable, vc => vc.View.Content.SpindownViewHidden, null, null, convertNotBool).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsZeroOffsetCalibratable, vc => vc.View.Content.ManualZeroViewHidden, null, null, convertNotBool).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.IsOutputCadenceOnlyAvailable, vc => vc.View.Content.CadenceOnlyViewHidden, null, null, convertNotBool).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.IsTrainer, vc => vc.View.Content.PowerMatchViewHidden, null, null, convertNotBool).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsCompuTrainer, vc => vc.View.Content.CompuTrainerViewHidden, null, null, convertNotBool).RegisterWith(this);

			// spindown
			this.OneWayBind(ViewModel, vm => vm.UpdatedText, vc => vc.View.Content.SpindownView.DataView.NoData.Hidden, null, null, convertStrNotNullOrEmpty).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.UpdatedText, vc => vc.View.Content.SpindownView.DataView.DateLabel.Hidden, null, null, convertStrNullOrEmpty).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.UpdatedText, vc => vc.View.Content.SpindownView.DataView.Updated.StringValue).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.UpdatedText, vc => vc.View.Content.ManualZeroView.DataView.NoDataLabel.Hidden, null, null, convertStrNotNullOrEmpty).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.UpdatedText, vc => vc.View.Content.ManualZeroView.DataView.DateLabel.Hidden, null, null, convertStrNullOrEmpty).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.UpdatedText, vc => vc.View.Content.ManualZeroView.DataView.Updated.StringValue).RegisterWith(this);
			// The offset label hides whenever OffsetText is null or empty.
			this.OneWayBind(ViewModel, vm => vm.OffsetText, vc => vc.View.Content.ManualZeroView.DataView.OffsetLabel.Hidden, null, null, convertStrNullOrEmpty).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.OffsetText, vc => vc.View.Content.ManualZeroView.DataView.Offset.StringValue).RegisterWith(this);
			// This shares NoDataLabel.Hidden with the UpdatedText binding above, so the most
			// recent change from either source sets it. A failure hides the placeholder and
			// reveals the Failure label.
			this.OneWayBind(ViewModel, vm => vm.DidCalibrationFail, vc => vc.View.Content.ManualZeroView.DataView.NoDataLabel.Hidden, null, null, convertBool).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.DidCalibrationFail, vc => vc.View.Content.ManualZeroView.DataView.Failure.Hidden, null, null, convertNotBool).RegisterWith(this);

			// output only hr, power, cadence enable checkbox
			this.Bind(ViewModel, vm => vm.OutputCadenceOnly, vc => vc.View.Content.CadenceOnlyView.Checkbox.Checked).RegisterWith(this);

			// power match
			this.WhenAnyValue(vc => vc.ViewModel.PowerMatchModes)
				.Where(x => x != null)
				.Subscribe(InitializePowerMatchModeView)
				.RegisterWith(this);
			// Two-way: selecting a power-match item updates ViewModel.PowerMatch, which the
			// subscription below reacts to.
			this.Bind(ViewModel, vm => vm.PowerMatch, vc => vc.View.Content.PowerMatchView.Mode.Input.SelectedItem);

			this.WhenAnyValue(vc => vc.ViewModel.PowerMatch)
				.SubscribeOn(RxApp.MainThreadScheduler)
				.Subscribe(mode =>
				{
					// Only the Custom mode takes a manual offset, so both the offset field and its
					// spinner are shown only in that mode.
					var modeIsCustom = PowerMatch.Custom == ViewModel.PowerMatch;
					View.Content.PowerMatchView.Offset.Hidden = !modeIsCustom;
					View.Content.PowerMatchView.Spinner.Hidden = !modeIsCustom;
				})
				.RegisterWith(this);

			// The spinner arrows change the offset by one per click. Because the binding below is
			// two-way on the offset text, the field follows each step.
			Observable
				.FromEventPattern(ev => View.Content.PowerMatchView.Spinner.Up.Activated += ev, ev => View.Content.PowerMatchView.Spinner.Up.Activated -= ev)
				.Subscribe(_ => ViewModel.PowerMatchOffset += 1)
				.RegisterWith(this);

			Observable
				.FromEventPattern(ev => View.Content.PowerMatchView.Spinner.Down.Activated += ev, ev => View.Content.PowerMatchView.Spinner.Down.Activated -= ev)
				.Subscribe(_ => ViewModel.PowerMatchOffset -= 1)
				.RegisterWith(this);

			this.Bind(ViewModel, vm => vm.PowerMatchOffset, vc => vc.View.Content.PowerMatchView.Offset.Input.StringValue).RegisterWith(this);

			// calibration buttons
			this.BindCommand(ViewModel, vm => vm.SpindownCalibrate, vc => vc.View.Content.SpindownView.CalibrateButton).RegisterWith(this);
			// Starting manual zero hides its own button and shows the in-progress indicator before
			// running the command, so it cannot be started again from this button while a run is
			// in progress.
			Observable
				.FromEventPattern(ev => View.Content.ManualZeroView.CalibrateButton.Activated += ev, ev => View.Content.ManualZeroView.CalibrateButton.Activated -= ev)
				.Subscribe(_ =>
				{
					View.Content.ManualZeroView.CalibrateButton.Hidden = true;
					View.Content.ManualZeroView.DataView.InProgress.Hidden = false;
					ViewModel.ZeroOffsetCalibrate.ExecuteCommand();
				})
				.RegisterWith(this);
			// When ZeroOffsetCalibrate emits a result, the button and indicator return to their
			// idle state, undoing the changes made at start.
			this.WhenAnyObservable(vc => vc.ViewModel.ZeroOffsetCalibrate)
				.Subscribe(_ =>
				{
					View.Content.ManualZeroView.CalibrateButton.Hidden = false;
					View.Content.ManualZeroView.DataView.InProgress.Hidden = true;
				})
				.RegisterWith(this);

			// name
			Observable
				.FromEventPattern(ev => View.Content.Name.Input.EditingEnded += ev, ev => View.Content.Name.Input.EditingEnded -= ev)
				.Subscribe(ev =>
				{
					// The name is committed only when editing ends, not on each keystroke. The
					// one-way Name binding then shows whatever name the view model holds.
					ViewModel.SetCustomName(View.Content.Name.Input.StringValue);
				})
				.RegisterWith(this);
		}

		/// <summary>
		/// Called each time a non-null PowerMatchModes array arrives, to fill the mode popup.
		/// </summary>
		private void InitializePowerMatchModeView(PowerMatch[] modes)
		{
			// Both the item texts and the current value use the enum's name form, since "G"
			// formatting gives the same text as ToString(). This lets the current PowerMatch be
			// matched against the listed items.
			View.Content.PowerMatchView.Mode.Input.AddItems(modes.Select(m => m.ToString()), ViewModel.PowerMatch.ToString("G"));
		}
	}
}
