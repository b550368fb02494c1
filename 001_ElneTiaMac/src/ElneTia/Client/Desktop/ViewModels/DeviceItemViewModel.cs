using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Interfaces;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A device tile: what the device is, how far pairing got, and its live readings. The device
    /// service keeps these values current.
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
            // Pairing, selecting and dropping a device go through the device service, which
            // comes with its own issue.
            Connect = ReactiveCommand.Create(() => throw new NotImplementedException("Pairing needs the device service."));
            Select = ReactiveCommand.Create(() => throw new NotImplementedException("Opening a device needs the device service."));
            Disconnect = ReactiveCommand.Create(() => throw new NotImplementedException("Cancelling pairing needs the device service."));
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
    }
}
