/*
 * Reflects the device service's state for the devices page. A subscription re-reads radio
 * availability and the connected sensor kinds on each service update. Derived properties count the
 * devices found and say whether anything is connected. Devices follows Model, so the found count
 * re-attaches to each new list through a switched subscription. The estimated power panel's shown
 * state is read from the user defaults once, at construction, and is written back only when
 * PersistVirtualPowerPanelState runs.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Foundation;
using ReactiveUI;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Client.Desktop.Models;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The devices page and the ride's device icons: the radios, the devices found, which kinds of
    /// device are connected, and the estimated power panel. The device service keeps the radio and
    /// connection flags current.
    /// </summary>
    public class DevicesViewModel : ItemViewModel<DevicesModel>, ElneTia.Client.Interfaces.ITitled
    {
        /// <summary>
        /// User defaults key, shared by the read in the constructor and the write in
        /// PersistVirtualPowerPanelState.
        /// </summary>
        const string VirtualPowerPanelKey = "ShowVirtualPowerPanel";
        readonly ObservableAsPropertyHelper<int> _deviceFoundCount;
        readonly ObservableAsPropertyHelper<bool> _isAnythingAvailable;

        public DevicesViewModel(IAccessor accessor, VirtualPowerDeviceViewModel virtualPowerDeviceViewModel) : base(accessor)
        {
            VirtualPowerDeviceViewModel = virtualPowerDeviceViewModel;

            ShowVirtualPowerSettings = ReactiveCommand.Create(() => Accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, VirtualPowerDeviceViewModel));
            ShowHelp = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<DeviceHelpViewModel>(RegionNames.Modal); });
            // The panel state is kept with the user defaults.
            ShowVirtualPowerPanel = NSUserDefaults.StandardUserDefaults.BoolForKey(VirtualPowerPanelKey);
            // Saves whatever ShowVirtualPowerPanel holds at the moment the command runs.
            PersistVirtualPowerPanelState = ReactiveCommand.Create(() => NSUserDefaults.StandardUserDefaults.SetBool(ShowVirtualPowerPanel, VirtualPowerPanelKey));

            var deviceService = Accessor.Get<IDeviceService>();
            // StartWith fills the flags once at construction, before the service's first update.
            // Each later update re-reads everything from scratch, so a flag drops back to false as
            // soon as no connected device of that kind remains.
            deviceService.Updated.StartWith(DateTimeOffset.Now).Subscribe(_ =>
            {
                BluetoothAvailable = deviceService.BluetoothAvailable;
                AntAvailable = deviceService.AntAvailable;
                // Only connected devices count, so a trainer that is found but not connected
                // leaves IsTrainerConnected false. Several connected devices of one kind still
                // give a single true flag.
                var connected = deviceService.Devices.Where(d => d.IsConnected).Select(d => d.SensorType).ToArray();
                IsTrainerConnected = connected.Contains(SensorType.ElectronicTrainer);
                IsPowerConnected = connected.Contains(SensorType.PowerMeter);
                IsHeartRateConnected = connected.Contains(SensorType.HeartRateMonitor);
                IsCadenceConnected = connected.Contains(SensorType.CadenceSensor);
                IsSpeedConnected = connected.Contains(SensorType.SpeedSensor);
                IsSpeedCadenceConnected = connected.Contains(SensorType.SpeedCadence);
            }).RegisterWith(this);

            // Devices is computed and has no setter, so its change is announced here whenever
            // Model changes. The found count below then switches to the new list's Changed stream
            // and drops the old one. It reads 0 while the list is null. Example: a trainer, a
            // heart-rate strap and the estimated power entry give a count of 2.
            this.WhenAnyValue(x => x.Model)
                .Subscribe(_ => this.RaisePropertyChanged(nameof(Devices)))
                .RegisterWith(this);

            // Estimated power has its own panel, so it is not counted among the devices found.
            _deviceFoundCount = this.WhenAnyValue(x => x.Devices)
                .Select(devices => devices == null
                    ? Observable.Return(0)
                    : devices.Changed.Select(_ => Unit.Default).StartWith(Unit.Default).Select(_ => devices.Count(d => !(d is VirtualDeviceModel))))
                .Switch()
                .ToProperty(this, x => x.DeviceFoundCount)
                .RegisterWith(this);

            // True while at least one of the six sensor kinds is connected. Radio availability
            // plays no part, so Bluetooth on with nothing connected still gives false.
            _isAnythingAvailable = this.WhenAnyValue(
                    x => x.IsTrainerConnected,
                    x => x.IsPowerConnected,
                    x => x.IsHeartRateConnected,
                    x => x.IsCadenceConnected,
                    x => x.IsSpeedConnected,
                    x => x.IsSpeedCadenceConnected,
                    (trainer, power, heartRate, cadence, speed, speedCadence) => trainer || power || heartRate || cadence || speed || speedCadence)
                .ToProperty(this, x => x.IsAnythingAvailable)
                .RegisterWith(this);
        }

        public string Title => "Devices";

        public ReactiveCommand<Unit, Unit> ShowVirtualPowerSettings { get; }

        public ReactiveCommand<Unit, Unit> ShowHelp { get; }

        public ReactiveCommand<Unit, Unit> PersistVirtualPowerPanelState { get; }

        public VirtualPowerDeviceViewModel VirtualPowerDeviceViewModel { get; }

        public ReactiveList<DeviceModel> Devices => Model?.Devices;

        public int DeviceFoundCount => _deviceFoundCount.Value;

        public bool IsAnythingAvailable => _isAnythingAvailable.Value;

        bool _bluetoothAvailable;

        /// <summary>
        /// The setter is public, but the device service subscription overwrites this flag, like the
        /// connection flags, on every update.
        /// </summary>
        public bool BluetoothAvailable
        {
            get { return _bluetoothAvailable; }
            set { this.RaiseAndSetIfChanged(ref _bluetoothAvailable, value); }
        }

        bool _antAvailable;

        public bool AntAvailable
        {
            get { return _antAvailable; }
            set { this.RaiseAndSetIfChanged(ref _antAvailable, value); }
        }

        bool _showVirtualPowerPanel;

        /// <summary>
        /// Starts from the saved default. A change here is kept only in memory until
        /// PersistVirtualPowerPanelState runs.
        /// </summary>
        public bool ShowVirtualPowerPanel
        {
            get { return _showVirtualPowerPanel; }
            set { this.RaiseAndSetIfChanged(ref _showVirtualPowerPanel, value); }
        }

        bool _isTrainerConnected;

        public bool IsTrainerConnected
        {
            get { return _isTrainerConnected; }
            set { this.RaiseAndSetIfChanged(ref _isTrainerConnected, value); }
        }

        bool _isPowerConnected;

        public bool IsPowerConnected
        {
            get { return _isPowerConnected; }
            set { this.RaiseAndSetIfChanged(ref _isPowerConnected, value); }
        }

        bool _isHeartRateConnected;

        public bool IsHeartRateConnected
        {
            get { return _isHeartRateConnected; }
            set { this.RaiseAndSetIfChanged(ref _isHeartRateConnected, value); }
        }

        bool _isCadenceConnected;

        public bool IsCadenceConnected
        {
            get { return _isCadenceConnected; }
            set { this.RaiseAndSetIfChanged(ref _isCadenceConnected, value); }
        }

        bool _isSpeedConnected;

        public bool IsSpeedConnected
        {
            get { return _isSpeedConnected; }
            set { this.RaiseAndSetIfChanged(ref _isSpeedConnected, value); }
        }

        bool _isSpeedCadenceConnected;

        public bool IsSpeedCadenceConnected
        {
            get { return _isSpeedCadenceConnected; }
            set { this.RaiseAndSetIfChanged(ref _isSpeedCadenceConnected, value); }
        }
    }
}
