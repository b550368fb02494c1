/*
 * Keeps the devices found and, once Start has run, reads every connected device each second on the
 * device scheduler. Each read refreshes the radio flags and has each connected device read its
 * hardware and take its readings. One filter per metric then picks the shown value from those
 * devices, and Updated is raised with the read time. Properties raise change notifications only
 * when their value changes, and Dispose stops the clock and disconnects connected devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.HAL;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Devices.HAL.Bluetooth.Interfaces;
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// Holds the devices found, reads the connected ones once a second and picks the readings
    /// through the update filters.
    /// </summary>
    public class DeviceService : ReactiveObject, IDeviceService
    {
        readonly IDeviceScheduler _scheduler;
        readonly IANTHardwareConnector _ant;
        readonly IBluetoothHardwareConnector _bluetooth;
        readonly IPowerUpdateFilter _powerFilter;
        readonly ICadenceUpdateFilter _cadenceFilter;
        readonly IHeartRateUpdateFilter _heartRateFilter;
        readonly ISpeedUpdateFilter _speedFilter;
        readonly List<Device> _devices = new List<Device>();
        readonly Subject<Device> _deviceFound = new Subject<Device>();
        readonly Subject<DateTimeOffset> _updated = new Subject<DateTimeOffset>();
        IDisposable _readings;
        bool _bluetoothAvailable, _antAvailable, _antUsbOneDetected;
        int? _power, _cadence, _heartRate;
        double? _speed;

        public DeviceService(IDeviceScheduler scheduler, IANTHardwareConnector ant, IBluetoothHardwareConnector bluetooth, INativeCompuTrainerConnector serial,
            IPowerUpdateFilter powerFilter, ICadenceUpdateFilter cadenceFilter, IHeartRateUpdateFilter heartRateFilter, ISpeedUpdateFilter speedFilter)
        {
            _scheduler = scheduler;
            _ant = ant;
            _bluetooth = bluetooth;
            // Radios are listed in the order Bluetooth, ANT, serial.
            Radios = new IHardwareRadio[] { bluetooth, ant, serial };
            _powerFilter = powerFilter;
            _cadenceFilter = cadenceFilter;
            _heartRateFilter = heartRateFilter;
            _speedFilter = speedFilter;
        }

        public IReadOnlyList<IHardwareRadio> Radios { get; }

        public IReadOnlyList<Device> Devices
        {
            // The lock guards the list, and callers get a snapshot array they can iterate while
            // Add runs.
            get { lock (_devices) return _devices.ToArray(); }
        }

        public IObservable<Device> DeviceFound => _deviceFound;

        public IObservable<DateTimeOffset> Updated => _updated;

        public bool BluetoothAvailable { get { return _bluetoothAvailable; } private set { this.RaiseAndSetIfChanged(ref _bluetoothAvailable, value); } }

        public bool AntAvailable { get { return _antAvailable; } private set { this.RaiseAndSetIfChanged(ref _antAvailable, value); } }

        public bool AntUsbOneDetected { get { return _antUsbOneDetected; } private set { this.RaiseAndSetIfChanged(ref _antUsbOneDetected, value); } }

        public int? Power { get { return _power; } private set { this.RaiseAndSetIfChanged(ref _power, value); } }

        public int? Cadence { get { return _cadence; } private set { this.RaiseAndSetIfChanged(ref _cadence, value); } }

        public int? HeartRate { get { return _heartRate; } private set { this.RaiseAndSetIfChanged(ref _heartRate, value); } }

        public double? Speed { get { return _speed; } private set { this.RaiseAndSetIfChanged(ref _speed, value); } }

        public void Start()
        {
            // A second Start does nothing; Dispose clears the subscription, so Start can run again
            // afterwards.
            if (_readings != null)
                return;

            var scheduler = _scheduler.Scheduler;
            // StartWith(0) gives a first read at once instead of after one second.
            _readings = Observable.Interval(TimeSpan.FromSeconds(1), scheduler).StartWith(0).Subscribe(_ => Read(scheduler.Now));
        }

        public void Add(Device device)
        {
            lock (_devices)
            {
                // A device whose id is already known is ignored and raises no DeviceFound event.
                if (_devices.Any(d => d.Id == device.Id))
                    return;
                _devices.Add(device);
            }

            // Raised outside the lock, so subscribers can call Devices or Add without blocking on
            // it.
            _deviceFound.OnNext(device);
        }

        void Read(DateTimeOffset now)
        {
            BluetoothAvailable = _bluetooth.IsAvailable;
            AntAvailable = _ant.IsAvailable;
            AntUsbOneDetected = _ant.IsUsbOneStick;

            // One snapshot of the connected devices is read and then handed to all four filters,
            // so every value comes from the same set.
            var connected = Devices.Where(d => d.IsConnected).ToArray();
            foreach (var device in connected)
            {
                device.Hardware.Read(now);
                device.TakeReadings();
            }

            // Each filter picks from the connected devices, and its result may be null.
            Power = _powerFilter.Select(connected);
            Cadence = _cadenceFilter.Select(connected);
            HeartRate = _heartRateFilter.Select(connected);
            Speed = _speedFilter.Select(connected);
            // Raised only after all four values are set, so subscribers such as DeviceController
            // see the readings of this second.
            _updated.OnNext(now);
        }

        public void Dispose()
        {
            _readings?.Dispose();
            _readings = null;
            // Only devices connected at that moment are disconnected.
            foreach (var device in Devices.Where(d => d.IsConnected))
                device.Hardware.Disconnect();
        }
    }
}
