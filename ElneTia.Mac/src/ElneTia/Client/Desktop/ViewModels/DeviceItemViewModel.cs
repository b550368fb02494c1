/*
 * Mirrors one device into bindable properties for a tile. Whenever Model is set, the pipeline
 * switches to that model's device, pushes it once straight away and again on each of its Changed
 * events, and Refresh copies its identity, pairing state, capabilities, readings and signal bars.
 * Switch drops the previous device's stream, so a tile given another model stops following the old
 * device. Connect and Disconnect hand the device to the controller to pair or to cancel pairing,
 * and Select opens the device's settings page in the modal region. Bars is also used by that
 * settings page.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A device tile: what the device is, how far pairing got, and its live readings, copied from
    /// the device as it changes.
    /// </summary>
    public class DeviceItemViewModel : ItemViewModel<DeviceModel>
    {
        string _name;
        string _type;
        DeviceState _state;
        SensorType _sensorType;
        NetworkType _networkType;
        bool _providesPowerData;
        bool _providesSpeedData;
        bool _providesCadenceData;
        bool _providesHeartRateData;
        int? _power;
        double? _speed;
        int? _cadence;
        int? _heartRate;
        SignalStrength5Bars? _signalStrength;

        public DeviceItemViewModel(IAccessor accessor) : base(accessor)
        {
            // Model is read when the command runs, so it acts on the tile's current device.
            Connect = ReactiveCommand.Create(() => Accessor.Get<IDeviceController>().Pair(Model.Device));
            Select = ReactiveCommand.Create(() =>
            {
                // The page is given the device before it is shown; its Device setter loads the
                // settings, so the page is filled when it appears.
                var deviceViewModel = Accessor.Get<DeviceViewModel>();
                deviceViewModel.Device = Model.Device;
                Accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, deviceViewModel);
            });
            Disconnect = ReactiveCommand.Create(() => Accessor.Get<IDeviceController>().CancelPairing(Model.Device));

            // A null model or device yields an empty stream, so Refresh never receives null;
            // StartWith fills the tile at once instead of waiting for the first change.
            this.WhenAnyValue(x => x.Model)
                .Select(model => model?.Device == null ? Observable.Empty<Device>() : model.Device.Changed.Select(_ => model.Device).StartWith(model.Device))
                .Switch()
                .Subscribe(Refresh)
                .RegisterWith(this);
        }

        public ReactiveCommand<Unit, Unit> Connect { get; }

        public ReactiveCommand<Unit, Unit> Select { get; }

        public ReactiveCommand<Unit, Unit> Disconnect { get; }

        public string Name { get { return _name; } set { this.RaiseAndSetIfChanged(ref _name, value); } }

        public string Type { get { return _type; } set { this.RaiseAndSetIfChanged(ref _type, value); } }

        public DeviceState State { get { return _state; } set { this.RaiseAndSetIfChanged(ref _state, value); } }

        public SensorType SensorType { get { return _sensorType; } set { this.RaiseAndSetIfChanged(ref _sensorType, value); } }

        public NetworkType NetworkType { get { return _networkType; } set { this.RaiseAndSetIfChanged(ref _networkType, value); } }

        public bool ProvidesPowerData { get { return _providesPowerData; } set { this.RaiseAndSetIfChanged(ref _providesPowerData, value); } }

        public bool ProvidesSpeedData { get { return _providesSpeedData; } set { this.RaiseAndSetIfChanged(ref _providesSpeedData, value); } }

        public bool ProvidesCadenceData { get { return _providesCadenceData; } set { this.RaiseAndSetIfChanged(ref _providesCadenceData, value); } }

        public bool ProvidesHeartRateData { get { return _providesHeartRateData; } set { this.RaiseAndSetIfChanged(ref _providesHeartRateData, value); } }

        public int? Power { get { return _power; } set { this.RaiseAndSetIfChanged(ref _power, value); } }

        public double? Speed { get { return _speed; } set { this.RaiseAndSetIfChanged(ref _speed, value); } }

        public int? Cadence { get { return _cadence; } set { this.RaiseAndSetIfChanged(ref _cadence, value); } }

        public int? HeartRate { get { return _heartRate; } set { this.RaiseAndSetIfChanged(ref _heartRate, value); } }

        public SignalStrength5Bars? SignalStrength { get { return _signalStrength; } set { this.RaiseAndSetIfChanged(ref _signalStrength, value); } }

        void Refresh(Device device)
        {
            Name = device.Name;
            Type = device.SensorTypeName;
            State = device.State;
            SensorType = device.SensorType;
            NetworkType = device.NetworkType;
            ProvidesPowerData = device.ProvidesPower;
            ProvidesSpeedData = device.ProvidesSpeed;
            ProvidesCadenceData = device.ProvidesCadence;
            ProvidesHeartRateData = device.ProvidesHeartRate;
            Power = device.Power;
            Speed = device.Speed;
            Cadence = device.Cadence;
            HeartRate = device.HeartRate;
            // Signal bars apply only to a connected device; a disconnected one has its
            // SignalStrength cleared to null.
            SignalStrength = device.IsConnected ? Bars(device.Hardware.SignalStrength) : (SignalStrength5Bars?)null;
        }

        /// <summary>
        /// Maps a signal percentage to 1 to 5 bars, rounding up in steps of 20 and clamping at both
        /// ends: 0 gives 19/20 = 0, raised to 1; 20 gives 1; 21 gives 40/20 = 2; 100 gives 119/20 =
        /// 5; 150 gives 8, capped at 5. Negative input also ends at 1.
        /// </summary>
        public static SignalStrength5Bars Bars(int percent) => (SignalStrength5Bars)Math.Max(1, Math.Min(5, (percent + 19) / 20));
    }
}
