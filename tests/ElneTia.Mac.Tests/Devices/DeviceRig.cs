/*
 * Assembles the device layer for tests on top of a TestDatabase. RegisterDeviceLayer registers the
 * device services and wraps a HistoricalScheduler as the device scheduler, so simulated time moves
 * only when Wait advances it. The presentation engine is either the one passed in or a
 * RecordingPresentationEngine that keeps every shown item in one list. Helper methods resolve the
 * devices page, find a tile by hardware name, pair it, open its settings, and reach the simulated
 * sensor behind a name. Restart releases the device service and closes the database, then builds a
 * new rig on the same folder with the same engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Abstractions;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Devices.HAL.Bluetooth.Interfaces;
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;
using ElneTia.Devices.Simulated;
using ElneTia.Mac.Tests.Data;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Mac.Tests.Devices
{
    /// <summary>
    /// The device layer registered as TinyIoCConfig registers it, on a test database, with time on
    /// a historical scheduler and a presentation engine that records what is shown, or the given one.
    /// </summary>
    public sealed class DeviceRig : IDisposable
    {
        /// <summary>
        /// Kept so that Restart hands the same engine to the new rig.
        /// </summary>
        private readonly IPresentationEngine _engine;

        public DeviceRig(string folder = null, IPresentationEngine engine = null)
        {
            _engine = engine;
            // This callback runs inside the TestDatabase constructor. Scheduler and Shown are
            // property initializers, so they are already set when it runs.
            Db = new TestDatabase(c =>
            {
                RegisterDeviceLayer(c, Scheduler);
                // The expression has type IPresentationEngine, so the instance is registered under
                // that interface.
                c.Register(engine ?? Shown);
            }, folder);
            // Set once the database exists, because the accessor comes from its container. The
            // recording engine's Add resolves items through it.
            Shown.Accessor = Db.Get<ElneTia.IAccessor>();
            // The rider starts each rig free riding.
            SimulatedRider.SetLoad(TrainerMode.Unknown, 0);
        }

        /// <summary>
        /// The device layer as TinyIoCConfig registers it, its time on the given scheduler.
        /// </summary>
        public static void RegisterDeviceLayer(TinyIoC.TinyIoCContainer c, IScheduler scheduler)
        {
            c.Register<IDeviceService, DeviceService>().AsSingleton();
            c.Register<IUserFacingDeviceDiscovery, UserFacingDeviceDiscovery>().AsSingleton();
            // One wrapper instance is registered, so every service that resolves IDeviceScheduler
            // runs on this test's clock.
            c.Register((IDeviceScheduler)new DeviceSchedulerWrapper(scheduler));
            c.Register<IDeviceController, DeviceController>().AsSingleton();
            c.Register<TrainerService>().AsSingleton();
            // Both interfaces resolve the one TrainerService singleton, so modes set through
            // either one reach the same trainer.
            c.Register<ITrainerService>((x, p) => x.Resolve<TrainerService>());
            c.Register<ITrainerModeManager>((x, p) => x.Resolve<TrainerService>());
            c.Register<IDeviceLifecycleController, DeviceLifecycleController>().AsSingleton();
            c.Register<ICadenceUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.CadenceUpdateFilter>().AsSingleton();
            c.Register<IHeartRateUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.HeartRateUpdateFilter>().AsSingleton();
            c.Register<ISpeedUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.SpeedUpdateFilter>().AsSingleton();
            c.Register<IPowerUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.PowerUpdateFilter>().AsSingleton();
            c.Register<IPowerMatchHelper, PowerMatchHelper>().AsSingleton();
            c.Register<DevicesModel>().AsSingleton();
            c.Register<VirtualDeviceModel>().AsSingleton();
            c.Register<IDeviceStartupService, DeviceStartupServiceDesktop>().AsSingleton();
            c.Register<IDeviceAutoconnector, DeviceAutoconnector>().AsSingleton();
            // Multi-instance means every resolve returns a new DevicePersistence, so each GetAll
            // in the tests comes from a fresh object.
            c.Register<IDevicePersistence, DevicePersistence>().AsMultiInstance();
            c.Register<DeviceConnectedService>().AsSingleton();
            c.Register<IBluetoothHardwareConnector, ElneTia.Devices.iOS.Bluetooth.BluetoothHardwareConnector>().AsSingleton();
            c.Register<IANTHardwareConnector, ElneTia.Devices.Mac.ANTHardwareConnector>().AsSingleton();
            c.Register<INativeCompuTrainerConnector, ElneTia.Devices.Mac.CompuTrainer.NativeCompuTrainerConnector>().AsSingleton();
            c.RegisterMultiple<IDeviceServiceStateHandler>(new[]
                {
                    typeof(SpindownCalibrationHandler), typeof(InrideSpindownCalibrationHandler), typeof(ZeroCalibrationHandler)
                }).AsSingleton();
            c.Register<IDeviceModelService, DeviceModelService>().AsSingleton();
            c.Register<ElneTia.Client.Desktop.Interfaces.IPhysicalDeviceModelFactory, PhysicalDeviceModelFactory>().AsSingleton();
            c.Register<IVirtualPowerDiscovery, VirtualPowerDiscovery>().AsSingleton();
            c.Register<IVirtualPowerConnector, VirtualPowerConnector>().AsSingleton();
            c.Register<VirtualPowerDeviceViewModel>().AsSingleton();
        }

        public HistoricalScheduler Scheduler { get; } = new HistoricalScheduler(new DateTimeOffset(2026, 1, 5, 18, 0, 0, TimeSpan.Zero));

        public TestDatabase Db { get; }

        public RecordingPresentationEngine Shown { get; } = new RecordingPresentationEngine();

        public T Get<T>() => Db.Get<T>();

        /// <summary>
        /// Starts the device layer as the bootstrapper does, and lets the given seconds pass.
        /// </summary>
        public DeviceRig Start(int seconds = 3)
        {
            // Starts virtual-power discovery, then device startup, then the connected service. It
            // then advances time, three seconds by default, so discovery and reconnection can run.
            Get<IVirtualPowerConnector>().StartVirtualPowerDeviceDiscovery();
            Get<IDeviceStartupService>().Initialize();
            Get<DeviceConnectedService>().Initialize();
            return Wait(seconds);
        }

        public DeviceRig Wait(int seconds)
        {
            // AdvanceBy runs, on this thread, every scheduled item due up to the new time before
            // it returns.
            Scheduler.AdvanceBy(TimeSpan.FromSeconds(seconds));
            return this;
        }

        public DevicesViewModel DevicesPage()
        {
            var page = Get<DevicesViewModel>();
            // The page's model is assigned by hand here.
            page.Model = Get<DevicesModel>();
            return page;
        }

        public DeviceItemViewModel Tile(string name)
        {
            var tile = Get<DeviceItemViewModel>();
            // Virtual devices have no Device, and the null-conditional skips them. Single throws
            // unless exactly one device has this name.
            tile.Model = Get<DevicesModel>().Devices.Single(d => d.Device?.Hardware.Name == name);
            return tile;
        }

        public DeviceItemViewModel Pair(string name)
        {
            var tile = Tile(name);
            // Two seconds is the pairing time the tests rely on for a tile to become Connected.
            tile.Connect.Execute().Subscribe();
            Wait(2);
            return tile;
        }

        public DeviceViewModel Settings(DeviceItemViewModel tile)
        {
            tile.Select.Execute().Subscribe();
            // Reads the recording engine's list, so this only finds the panel when that engine is
            // in use. Last picks the most recently opened panel.
            return Shown.Items.OfType<DeviceViewModel>().Last();
        }

        /// <summary>
        /// Looks through the sensors of both radios, which must hold exactly one simulated sensor
        /// with this name.
        /// </summary>
        public SimulatedSensor Sensor(string name) =>
            new[] { ((ElneTia.Devices.iOS.Bluetooth.BluetoothHardwareConnector)Get<IBluetoothHardwareConnector>()).Radio, ((ElneTia.Devices.Mac.ANTHardwareConnector)Get<IANTHardwareConnector>()).Radio }
                .SelectMany(r => r.Sensors).OfType<SimulatedSensor>().Single(s => s.Name == name);

        public void Dispose()
        {
            Get<IDeviceService>().Dispose();
            Db.Dispose();
        }

        /// <summary>
        /// Reopens the same database as the program does after a restart; this rig's files stay.
        /// </summary>
        public DeviceRig Restart()
        {
            // The database file and folder stay. They are deleted only when the rig returned here
            // is disposed.
            Get<IDeviceService>().Dispose();
            Db.Close();
            return new DeviceRig(Db.Folder, _engine);
        }

        /// <summary>
        /// Ignores region names. Everything shown or added goes into one list, and Remove or
        /// RemoveAll act on that list.
        /// </summary>
        public class RecordingPresentationEngine : IPresentationEngine
        {
            public ElneTia.IAccessor Accessor { get; set; }

            public List<object> Items { get; } = new List<object>();

            public void Register<TItem>(string regionName, Func<TItem> getItem) { }

            public TItem Add<TItem>(string regionName) where TItem : class
            {
                // Resolves through Accessor, which the rig's constructor sets before anything can
                // be added.
                var item = Accessor.Get<TItem>();
                Items.Add(item);
                return item;
            }

            public void Show(string regionName, object item) => Items.Add(item);

            public void Remove(string regionName, object item) => Items.Remove(item);

            public void RemoveAll(string regionName) => Items.Clear();

            /// <summary>
            /// Returns a copy of every item, whichever region is asked for.
            /// </summary>
            public object[] ItemsInRegion(string regionName) => Items.ToArray();

            public void ActivateRegionContainers(string regionName) { }
        }
    }
}
