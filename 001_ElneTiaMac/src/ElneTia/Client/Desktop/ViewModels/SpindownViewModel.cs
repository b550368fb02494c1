using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The trainer calibration (spin-down): the speed read, its units and the current instruction.
    /// </summary>
    public class SpindownViewModel : ViewModel
    {
        public SpindownViewModel(IAccessor accessor) : base(accessor)
        {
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

        public ReactiveCommand<Unit, Unit> CalibrationResultAccepted { get; } = ReactiveCommand.Create(() => { });
    }
}
