using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Interfaces;
using ElneTia.Mac.ViewElements;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One paired device's settings page: what it is, its live readings, trainer control,
    /// calibration and power matching. The device service keeps these values current.
    /// </summary>
    public class DeviceViewModel : ViewModel
    {
        public DeviceViewModel(IAccessor accessor) : base(accessor)
        {
            // Forgetting and calibrating a device go through the device service, which comes with
            // its own issue.
            Forget = ReactiveCommand.Create(() => throw new NotImplementedException("Forgetting a device needs the device service."));
            SpindownCalibrate = ReactiveCommand.Create(() => throw new NotImplementedException("Calibrating needs the device service."));
            ZeroOffsetCalibrate = ReactiveCommand.Create(() => throw new NotImplementedException("Calibrating needs the device service."));
        }

        public ReactiveCommand<Unit, Unit> Forget { get; }

        public ReactiveCommand<Unit, Unit> SpindownCalibrate { get; }

        public ReactiveCommand<Unit, Unit> ZeroOffsetCalibrate { get; }

        /// <summary>
        /// Gives the device a name of the member's choosing.
        /// </summary>
        public void SetCustomName(string name)
        {
            throw new NotImplementedException("Naming a device needs the device service.");
        }

        string _name;

        public string Name
        {
            get { return _name; }
            set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        string _friendlyId;

        public string FriendlyId
        {
            get { return _friendlyId; }
            set { this.RaiseAndSetIfChanged(ref _friendlyId, value); }
        }

        string _sensorTypeFormatted;

        public string SensorTypeFormatted
        {
            get { return _sensorTypeFormatted; }
            set { this.RaiseAndSetIfChanged(ref _sensorTypeFormatted, value); }
        }

        string _networkTypeFormatted;

        public string NetworkTypeFormatted
        {
            get { return _networkTypeFormatted; }
            set { this.RaiseAndSetIfChanged(ref _networkTypeFormatted, value); }
        }

        bool _hasLowBattery;

        public bool HasLowBattery
        {
            get { return _hasLowBattery; }
            set { this.RaiseAndSetIfChanged(ref _hasLowBattery, value); }
        }

        SignalStrength5Bars? _signalStrength;

        public SignalStrength5Bars? SignalStrength
        {
            get { return _signalStrength; }
            set { this.RaiseAndSetIfChanged(ref _signalStrength, value); }
        }

        bool _providesHeartRateData;

        public bool ProvidesHeartRateData
        {
            get { return _providesHeartRateData; }
            set { this.RaiseAndSetIfChanged(ref _providesHeartRateData, value); }
        }

        string _heartRateFormatted;

        public string HeartRateFormatted
        {
            get { return _heartRateFormatted; }
            set { this.RaiseAndSetIfChanged(ref _heartRateFormatted, value); }
        }

        bool _providesCadenceData;

        public bool ProvidesCadenceData
        {
            get { return _providesCadenceData; }
            set { this.RaiseAndSetIfChanged(ref _providesCadenceData, value); }
        }

        string _cadenceFormatted;

        public string CadenceFormatted
        {
            get { return _cadenceFormatted; }
            set { this.RaiseAndSetIfChanged(ref _cadenceFormatted, value); }
        }

        bool _providesSpeedData;

        public bool ProvidesSpeedData
        {
            get { return _providesSpeedData; }
            set { this.RaiseAndSetIfChanged(ref _providesSpeedData, value); }
        }

        string _speedFormatted;

        public string SpeedFormatted
        {
            get { return _speedFormatted; }
            set { this.RaiseAndSetIfChanged(ref _speedFormatted, value); }
        }

        string _speedUnits;

        public string SpeedUnits
        {
            get { return _speedUnits; }
            set { this.RaiseAndSetIfChanged(ref _speedUnits, value); }
        }

        bool _providesPowerData;

        public bool ProvidesPowerData
        {
            get { return _providesPowerData; }
            set { this.RaiseAndSetIfChanged(ref _providesPowerData, value); }
        }

        string _powerFormatted;

        public string PowerFormatted
        {
            get { return _powerFormatted; }
            set { this.RaiseAndSetIfChanged(ref _powerFormatted, value); }
        }

        bool _isTrainer;

        public bool IsTrainer
        {
            get { return _isTrainer; }
            set { this.RaiseAndSetIfChanged(ref _isTrainer, value); }
        }

        bool _isCompuTrainer;

        public bool IsCompuTrainer
        {
            get { return _isCompuTrainer; }
            set { this.RaiseAndSetIfChanged(ref _isCompuTrainer, value); }
        }

        TrainerMode[] _supportedModes;

        public TrainerMode[] SupportedModes
        {
            get { return _supportedModes; }
            set { this.RaiseAndSetIfChanged(ref _supportedModes, value); }
        }

        TrainerMode _currentTrainerMode;

        public TrainerMode CurrentTrainerMode
        {
            get { return _currentTrainerMode; }
            set { this.RaiseAndSetIfChanged(ref _currentTrainerMode, value); }
        }

        int _currentResistanceLevel;

        public int CurrentResistanceLevel
        {
            get { return _currentResistanceLevel; }
            set { this.RaiseAndSetIfChanged(ref _currentResistanceLevel, value); }
        }

        StandardLevel _currentStandardLevel;

        public StandardLevel CurrentStandardLevel
        {
            get { return _currentStandardLevel; }
            set { this.RaiseAndSetIfChanged(ref _currentStandardLevel, value); }
        }

        bool _isSpindownCalibratable;

        public bool IsSpindownCalibratable
        {
            get { return _isSpindownCalibratable; }
            set { this.RaiseAndSetIfChanged(ref _isSpindownCalibratable, value); }
        }

        bool _isZeroOffsetCalibratable;

        public bool IsZeroOffsetCalibratable
        {
            get { return _isZeroOffsetCalibratable; }
            set { this.RaiseAndSetIfChanged(ref _isZeroOffsetCalibratable, value); }
        }

        string _updatedText;

        public string UpdatedText
        {
            get { return _updatedText; }
            set { this.RaiseAndSetIfChanged(ref _updatedText, value); }
        }

        string _offsetText;

        public string OffsetText
        {
            get { return _offsetText; }
            set { this.RaiseAndSetIfChanged(ref _offsetText, value); }
        }

        bool _didCalibrationFail;

        public bool DidCalibrationFail
        {
            get { return _didCalibrationFail; }
            set { this.RaiseAndSetIfChanged(ref _didCalibrationFail, value); }
        }

        bool _isOutputCadenceOnlyAvailable;

        public bool IsOutputCadenceOnlyAvailable
        {
            get { return _isOutputCadenceOnlyAvailable; }
            set { this.RaiseAndSetIfChanged(ref _isOutputCadenceOnlyAvailable, value); }
        }

        bool _outputCadenceOnly;

        public bool OutputCadenceOnly
        {
            get { return _outputCadenceOnly; }
            set { this.RaiseAndSetIfChanged(ref _outputCadenceOnly, value); }
        }

        PowerMatch[] _powerMatchModes;

        public PowerMatch[] PowerMatchModes
        {
            get { return _powerMatchModes; }
            set { this.RaiseAndSetIfChanged(ref _powerMatchModes, value); }
        }

        PowerMatch _powerMatch;

        public PowerMatch PowerMatch
        {
            get { return _powerMatch; }
            set { this.RaiseAndSetIfChanged(ref _powerMatch, value); }
        }

        int _powerMatchOffset;

        public int PowerMatchOffset
        {
            get { return _powerMatchOffset; }
            set { this.RaiseAndSetIfChanged(ref _powerMatchOffset, value); }
        }
    }
}
