/*
 * Drives one device's settings page. Setting Device raises _loading, fills the page from the
 * device, the trainer mode manager and the device's stored settings, then lowers the flag; the
 * write-back subscriptions ignore changes while it is set, so loading never saves or forwards
 * anything. After that, edits to trainer mode, resistance and standard level go to the mode
 * manager, and edits to cadence-only output and power matching are written into the device
 * settings and saved through the controller. A separate stream follows the device's Changed events
 * to refresh readings and signal bars, and the calibration commands reload the calibration date
 * and offset when they report.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Extensions;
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
        Device _device;
        /// <summary>
        /// True only while the Device setter runs Load; it keeps the write-back subscriptions from
        /// treating loaded values as the member's edits.
        /// </summary>
        bool _loading;

        public DeviceViewModel(IAccessor accessor) : base(accessor)
        {
            // Forget passes whichever device the page holds when the command runs.
            Forget = ReactiveCommand.Create(() => Accessor.Get<IDeviceController>().Forget(Device));
            SpindownCalibrate = ReactiveCommand.Create(() =>
            {
                var spindown = Accessor.Get<SpindownViewModel>();
                // The calibration's date shows here once its result is accepted.
                spindown.CalibrationResultAccepted.Subscribe(_ => LoadCalibration()).RegisterWith(this);
                Accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, spindown);
                spindown.Start(Device);
            });
            // Each step the zero offset handler reports sets DidCalibrationFail from its Succeeded
            // flag and reloads the calibration text, so the page ends on the last step's outcome.
            ZeroOffsetCalibrate = ReactiveCommand.CreateFromObservable(() => Handler(CalibrationKind.ZeroOffset).Calibrate(Device)
                .Do(step =>
                {
                    DidCalibrationFail = !step.Succeeded;
                    LoadCalibration();
                })
                .Select(_ => Unit.Default));

            // A new Device replaces the old readings stream through Switch, and StartWith shows
            // readings at once. This stream is not guarded by _loading, because it only displays
            // values and writes nothing back.
            this.WhenAnyValue(x => x.Device)
                .Select(device => device == null ? Observable.Empty<Device>() : device.Changed.Select(_ => device).StartWith(device))
                .Switch()
                .Subscribe(LoadReadings)
                .RegisterWith(this);

            // Each trainer control is forwarded to the mode manager only after its first value
            // (Changes skips it) and only for a trainer outside Load.
            var modes = Accessor.Get<ITrainerModeManager>();
            Changes(x => x.CurrentTrainerMode).Subscribe(modes.SetMode).RegisterWith(this);
            Changes(x => x.CurrentResistanceLevel).Subscribe(modes.SetResistance).RegisterWith(this);
            Changes(x => x.CurrentStandardLevel).Subscribe(modes.SetStandardLevel).RegisterWith(this);
            // The three settings are saved together: a change to any one writes all three into
            // Device.Settings and saves the device. The guard skips values set by Load and devices
            // without settings. WhenAnyValue emits the current values on subscribe, but Device is
            // still null then, so nothing is saved.
            this.WhenAnyValue(x => x.OutputCadenceOnly, x => x.PowerMatch, x => x.PowerMatchOffset)
                .Where(_ => !_loading && Device?.Settings != null)
                .Subscribe(_ =>
                {
                    Device.Settings.OutputCadenceOnly = OutputCadenceOnly;
                    Device.Settings.PowerMatch = PowerMatch;
                    Device.Settings.PowerMatchOffset = PowerMatchOffset;
                    Accessor.Get<IDeviceController>().SaveSettings(Device);
                })
                .RegisterWith(this);
        }

        /// <summary>
        /// The device shown; setting it loads its settings.
        /// </summary>
        public Device Device
        {
            get { return _device; }
            set
            {
                // The flag goes up before the device changes because Load sets many watched
                // properties; with it down, each loaded trainer value would be sent to the mode
                // manager and each loaded setting saved back.
                _loading = true;
                this.RaiseAndSetIfChanged(ref _device, value);
                // Load runs even when the same device is set again; only the change notification
                // depends on the value differing.
                Load();
                _loading = false;
            }
        }

        public ReactiveCommand<Unit, Unit> Forget { get; }

        public ReactiveCommand<Unit, Unit> SpindownCalibrate { get; }

        public ReactiveCommand<Unit, Unit> ZeroOffsetCalibrate { get; }

        /// <summary>
        /// Gives the device a name of the member's choosing; an empty name goes back to the device's own.
        /// </summary>
        public void SetCustomName(string name)
        {
            // Without a device or its settings there is nowhere to store the name, so the call
            // does nothing.
            if (Device?.Settings == null)
                return;

            // A blank or whitespace-only name stores null, so "   " clears the custom name; any
            // other name is trimmed, so " Bike " is stored as "Bike".
            Device.Settings.Name = string.IsNullOrWhiteSpace(name) ? null : name.Trim();
            Accessor.Get<IDeviceController>().SaveSettings(Device);
            // Device.Name is raised by hand so the device's own listeners see the new name, and
            // the page's Name is then copied from it.
            Device.RaisePropertyChanged(nameof(Device.Name));
            Name = Device.Name;
        }

        /// <summary>
        /// Skip(1) drops the value WhenAnyValue gives on subscribe; the filter then passes only
        /// changes made outside Load while the device is a trainer, so a non-trainer or a missing
        /// device sends nothing.
        /// </summary>
        IObservable<T> Changes<T>(System.Linq.Expressions.Expression<Func<DeviceViewModel, T>> property) =>
            this.WhenAnyValue(property).Skip(1).Where(_ => !_loading && (Device?.IsTrainer ?? false));

        /// <summary>
        /// Returns the first registered handler of the given kind that accepts this device, or null
        /// when there is no device or none accepts it; Load treats null as that calibration being
        /// unavailable.
        /// </summary>
        IDeviceServiceStateHandler Handler(CalibrationKind kind) =>
            Device == null ? null : Accessor.GetAll<IDeviceServiceStateHandler>().FirstOrDefault(h => h.Kind == kind && h.Handles(Device));

        void Load()
        {
            // With a null device Load returns early, leaving every field as the previous device
            // left it.
            if (Device == null)
                return;

            var modes = Accessor.Get<ITrainerModeManager>();
            Name = Device.Name;
            FriendlyId = Device.Id;
            SensorTypeFormatted = Device.SensorTypeName;
            NetworkTypeFormatted = Device.NetworkTypeName;
            IsTrainer = Device.IsTrainer;
            IsCompuTrainer = Device.Hardware.IsSerial;
            // A non-trainer gets null for both the supported mode list and the power match list,
            // not empty arrays.
            SupportedModes = IsTrainer ? modes.SupportedModes : null;
            CurrentTrainerMode = modes.Mode;
            CurrentResistanceLevel = modes.ResistanceLevel;
            CurrentStandardLevel = modes.StandardLevel;
            IsSpindownCalibratable = Handler(CalibrationKind.Spindown) != null;
            IsZeroOffsetCalibratable = Handler(CalibrationKind.ZeroOffset) != null;
            // Cadence-only output is offered only for a power meter.
            IsOutputCadenceOnlyAvailable = Device.SensorType == SensorType.PowerMeter;
            PowerMatchModes = IsTrainer ? (PowerMatch[])Enum.GetValues(typeof(PowerMatch)) : null;
            // Missing settings fall back to cadence-only off, power match Off and offset 0; these
            // assignments do not save, because _loading is set.
            OutputCadenceOnly = Device.Settings?.OutputCadenceOnly ?? false;
            PowerMatch = Device.Settings?.PowerMatch ?? PowerMatch.Off;
            PowerMatchOffset = Device.Settings?.PowerMatchOffset ?? 0;
            // A new device starts without the previous device's calibration failure.
            DidCalibrationFail = false;
            LoadCalibration();
        }

        void LoadCalibration()
        {
            var settings = Device?.Settings;
            // The date shows as abbreviated month, day and four-digit year in the current culture;
            // with no stored date the text is null.
            UpdatedText = settings?.CalibrationDate?.ToString("MMM d, yyyy");
            // The stored offset is shown only when zero offset calibration is available, otherwise
            // the text is null. Load sets IsZeroOffsetCalibratable before calling this, so the
            // check sees the current device.
            OffsetText = IsZeroOffsetCalibratable ? settings?.CalibrationOffset?.ToString() : null;
        }

        void LoadReadings(Device device)
        {
            ProvidesHeartRateData = device.ProvidesHeartRate;
            ProvidesCadenceData = device.ProvidesCadence;
            ProvidesSpeedData = device.ProvidesSpeed;
            ProvidesPowerData = device.ProvidesPower;
            // Missing readings show the dashes placeholder.
            HeartRateFormatted = device.HeartRate?.ToString() ?? MetricPlaceholders.Dashes;
            CadenceFormatted = device.Cadence?.ToString() ?? MetricPlaceholders.Dashes;
            // Speed is given to one decimal place, so 32.456 becomes "32.5", and its units are
            // fixed as KPH.
            SpeedFormatted = device.Speed?.ToString("0.0") ?? MetricPlaceholders.Dashes;
            SpeedUnits = "KPH";
            PowerFormatted = device.Power?.ToString() ?? MetricPlaceholders.Dashes;
            // Bars uses the same 1 to 5 mapping as the device tile, and a disconnected device gets
            // null.
            SignalStrength = device.IsConnected ? DeviceItemViewModel.Bars(device.Hardware.SignalStrength) : (SignalStrength5Bars?)null;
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

        /// <summary>
        /// Null for a non-trainer; for a trainer, the modes the mode manager reports as supported.
        /// </summary>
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

        /// <summary>
        /// Copied from the device settings in Load and written back, together with the other two
        /// power settings, on each later edit.
        /// </summary>
        public int PowerMatchOffset
        {
            get { return _powerMatchOffset; }
            set { this.RaiseAndSetIfChanged(ref _powerMatchOffset, value); }
        }
    }
}
