/*
 * Drives one trainer spin-down calibration: Start picks the first registered state handler that
 * does spindown for the device, subscribes to its stream of steps, and mirrors each step into the
 * bound speed and instruction properties. When a step reports completion, a success or failure
 * card is added to the notification region, and its buttons either call Start again or execute
 * CalibrationResultAccepted. Start disposes the previous calibration subscription before making a
 * new one.
 */
using System;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The trainer calibration (spin-down): the speed read, its units and the current instruction.
    /// </summary>
    public class SpindownViewModel : ViewModel
    {
        IDisposable _calibration;

        public SpindownViewModel(IAccessor accessor) : base(accessor)
        {
        }

        /// <summary>
        /// Runs the spindown on the trainer, then shows the result card: accepting or cancelling
        /// closes the calibration, retrying runs it again.
        /// </summary>
        public void Start(Device device)
        {
            // Ends any run in progress, so a retry from a result card does not leave two streams
            // writing the same properties.
            _calibration?.Dispose();
            Units = "KPH";
            // First throws if no handler is both of the spindown kind and able to handle this
            // device.
            var handler = Accessor.GetAll<IDeviceServiceStateHandler>().First(h => h.Kind == CalibrationKind.Spindown && h.Handles(device));
            _calibration = handler.Calibrate(device).Subscribe(step =>
            {
                // One decimal place, e.g. 23.46 → "23.5"; a step with no speed shows the dash
                // placeholder.
                CurrentSpeedText = step.Speed?.ToString("0.0") ?? MetricPlaceholders.Dashes;
                if (!step.IsComplete)
                {
                    InstructionHeading = step.Heading;
                    InstructionDetail = step.Detail;
                    return;
                }

                // A finished step replaces the instruction with a fixed outcome heading and an
                // empty detail.
                InstructionHeading = step.Succeeded ? "Calibration Complete" : "Calibration Failed";
                InstructionDetail = null;
                var presentationEngine = Accessor.Get<IPresentationEngine>();
                if (step.Succeeded)
                {
                    var success = presentationEngine.Add<CalibrationSuccessViewModel>(RegionNames.Notification);
                    // Accepting on success and cancelling on failure both execute the same
                    // command, so its observers see either as the end of the calibration.
                    success.Accept.Subscribe(_ => CalibrationResultAccepted.Execute().Subscribe()).RegisterWith(this);
                    success.Retry.Subscribe(_ => Start(device)).RegisterWith(this);
                }
                else
                {
                    var failure = presentationEngine.Add<CalibrationFailureViewModel>(RegionNames.Notification);
                    failure.TryAgain.Subscribe(_ => Start(device)).RegisterWith(this);
                    failure.Cancel.Subscribe(_ => CalibrationResultAccepted.Execute().Subscribe()).RegisterWith(this);
                }
            });
            Register(_calibration);
        }

        string _currentSpeedText;

        public string CurrentSpeedText
        {
            get { return _currentSpeedText; }
            set { this.RaiseAndSetIfChanged(ref _currentSpeedText, value); }
        }

        string _units;

        public string Units
        {
            get { return _units; }
            set { this.RaiseAndSetIfChanged(ref _units, value); }
        }

        string _instructionHeading;

        public string InstructionHeading
        {
            get { return _instructionHeading; }
            set { this.RaiseAndSetIfChanged(ref _instructionHeading, value); }
        }

        string _instructionDetail;

        public string InstructionDetail
        {
            get { return _instructionDetail; }
            set { this.RaiseAndSetIfChanged(ref _instructionDetail, value); }
        }

        /// <summary>
        /// Does nothing itself; its use is that others can observe when it executes.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CalibrationResultAccepted { get; } = ReactiveCommand.Create(() => { });
    }
}
