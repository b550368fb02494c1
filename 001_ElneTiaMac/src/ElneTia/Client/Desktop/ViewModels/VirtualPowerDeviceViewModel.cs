using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Estimated power settings: whether it is on, and the trainer make, model and resistance level
    /// it is worked out for.
    /// </summary>
    public class VirtualPowerDeviceViewModel : ViewModel
    {
        public VirtualPowerDeviceViewModel(IAccessor accessor) : base(accessor)
        {
            // Reading and storing these settings go through the device service, which comes with
            // its own issue.
            Save = ReactiveCommand.Create(() => throw new NotImplementedException("Storing estimated power settings needs the device service."));
            Cancel = ReactiveCommand.Create(() => throw new NotImplementedException("Restoring estimated power settings needs the device service."));
        }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        bool _isEnabled;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { this.RaiseAndSetIfChanged(ref _isEnabled, value); }
        }

        Trainer[] _trainerManufacturers;

        public Trainer[] TrainerManufacturers
        {
            get { return _trainerManufacturers; }
            set { this.RaiseAndSetIfChanged(ref _trainerManufacturers, value); }
        }

        Trainer[] _trainerModels;

        public Trainer[] TrainerModels
        {
            get { return _trainerModels; }
            set { this.RaiseAndSetIfChanged(ref _trainerModels, value); }
        }

        Trainer[] _trainerResistanceLevels;

        public Trainer[] TrainerResistanceLevels
        {
            get { return _trainerResistanceLevels; }
            set { this.RaiseAndSetIfChanged(ref _trainerResistanceLevels, value); }
        }

        Trainer _trainerManufacturer;

        public Trainer TrainerManufacturer
        {
            get { return _trainerManufacturer; }
            set { this.RaiseAndSetIfChanged(ref _trainerManufacturer, value); }
        }

        Trainer _trainerModel;

        public Trainer TrainerModel
        {
            get { return _trainerModel; }
            set { this.RaiseAndSetIfChanged(ref _trainerModel, value); }
        }

        Trainer _trainerResistanceLevel;

        public Trainer TrainerResistanceLevel
        {
            get { return _trainerResistanceLevel; }
            set { this.RaiseAndSetIfChanged(ref _trainerResistanceLevel, value); }
        }
    }
}
