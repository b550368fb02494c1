/*
 * Builds a ride environment on top of a signed-in, synced calendar. It registers the device layer,
 * ride player, record services, listeners and shell pieces in the calendar's container. It then
 * initialises the services and pairs a simulated trainer and heart-rate strap. All timed work runs
 * on one HistoricalScheduler, both in the device layer and as the main-thread scheduler, so
 * nothing moves until Wait advances virtual time. Sounds are appended to a shared list instead of
 * being played. Start creates the host; Dispose closes the player and devices before the calendar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Listeners;
using ElneTia.Client.Services;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Abstractions;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Devices.HAL.Bluetooth.Interfaces;
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;
using ElneTia.Devices.Simulated;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Calendar;
using ElneTia.Mac.Tests.Devices;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Mac.Tests.Ride
{
    /// <summary>
    /// alex paid, signed in and synced (CalendarHost), with the device layer and the ride design registered as
    /// TinyIoCConfig registers them, time on a historical scheduler, the stand-in trainer and strap paired, and
    /// the sounds played kept in a list.
    /// </summary>
    public sealed class RideHost : IDisposable
    {
        private RideHost(CalendarHost calendar)
        {
            Calendar = calendar;
        }

        public CalendarHost Calendar { get; }

        /// <summary>
        /// A virtual clock that starts at the current time; only AdvanceBy in Wait moves it
        /// forward.
        /// </summary>
        public HistoricalScheduler Scheduler { get; } = new HistoricalScheduler(DateTimeOffset.Now);

        public List<Sound> Sounds { get; } = new List<Sound>();

        public IEnumerable<object> Shown(string region) => Calendar.Host.Screens.ItemsInRegion(region);

        public T Get<T>() => Calendar.Host.Get<T>();

        public static async Task<RideHost> Start(bool pedalToResume = false)
        {
            var calendar = await CalendarHost.Start();
            var host = new RideHost(calendar);
            var c = calendar.Host.Database.IoC;
            // The device layer gets the same scheduler, so device timers and main-thread work
            // advance together.
            DeviceRig.RegisterDeviceLayer(c, host.Scheduler);
            c.Register<ISchedulerProvider>(new TestSchedulers(host.Scheduler));
            c.Register<ISoundService>(new SoundLog(host.Sounds));
            c.Register<WorkoutPlayerFactory>().AsSingleton();
            // IRideService and IWorkoutPlayerFactory both resolve to the one singleton factory, so
            // both interfaces reach the same player.
            c.Register<IRideService>((x, p) => x.Resolve<WorkoutPlayerFactory>());
            c.Register<IWorkoutPlayerFactory>((x, p) => x.Resolve<WorkoutPlayerFactory>());
            c.Register<WorkoutRecordService>().AsSingleton();
            c.Register<IWorkoutRecordService>((x, p) => x.Resolve<WorkoutRecordService>());
            c.Register<IWorkoutRecordFileService>((x, p) => x.Resolve<WorkoutRecordFileService>());
            c.Register<IWorkoutRecorderFactory>((x, p) => x.Resolve<WorkoutRecordFileService>());
            c.Register<RideServiceSoundListener>().AsSingleton();
            c.Register<SyncRideLifecycleListener>().AsSingleton();
            // Named registrations let both listeners sit under the same interface without the
            // second replacing the first.
            c.Register<IRideServiceListener>((x, _) => x.Resolve<RideServiceSoundListener>(), typeof(RideServiceSoundListener).FullName);
            c.Register<IRideServiceListener>((x, _) => x.Resolve<SyncRideLifecycleListener>(), typeof(SyncRideLifecycleListener).FullName);
            c.RegisterMultiple<IWorkoutCompletingListener>(new[] { typeof(MemberRecommendationsWorkoutCompletingListener), typeof(UploadLogsOnWorkoutCompletingListener), typeof(SyncRideLifecycleListener) }).AsSingleton();
            c.Register<WorkoutRecords>().AsSingleton();
            c.Register<RideModelCache>().AsSingleton();
            c.Register<IRideModelCache>((x, p) => x.Resolve<RideModelCache>());
            c.Register<IFtpRecommendationService, DesktopFtpRecommendationService>().AsSingleton();
            c.Register<IFtpTestResultCalculator, FtpTestResultCalculator>().AsSingleton();
            c.Register<INetworkConnectivityService, NetworkConnectivityService>().AsSingleton();
            c.Register<IAppUpdateService, ElneTia.Mac.Services.MockAppUpdateService>().AsSingleton();
            c.Register<ShellViewModel>().AsSingleton();
            c.Register<ElneTia.Client.Views.IPresentModel<FtpRecommendationModel>>((x, p) => x.Resolve<ShellViewModel>());
            c.Register<ElneTia.Client.Views.IPresentModel<FtpIsInvalidModel>>((x, p) => x.Resolve<ShellViewModel>());

            // The simulated rider is static and shared with other tests, so its mode and load are
            // reset before anything drives it.
            SimulatedRider.SetLoad(TrainerMode.Unknown, 0);
            // Set before the ride service initialises, so the member's pedal-to-resume setting is
            // in place before any ride loads.
            host.Get<IMemberService>().CurrentMember.PedalToResume = pedalToResume;
            host.Get<IRideService>().Initialize();
            host.Get<IVirtualPowerConnector>().StartVirtualPowerDeviceDiscovery();
            host.Get<IDeviceStartupService>().Initialize();
            host.Get<DeviceConnectedService>().Initialize();
            // Three seconds of virtual time let discovery find the devices that Pair looks up by
            // hardware name; Single throws if a device is missing or listed twice.
            host.Wait(3);
            host.Pair("Smart Trainer 1502");
            host.Pair("Heart Rate 0917");
            return host;
        }

        public RideHost Wait(int seconds)
        {
            Scheduler.AdvanceBy(TimeSpan.FromSeconds(seconds));
            return this;
        }

        /// <summary>
        /// "Load Workout" on the workout's detail panel; the ride shown.
        /// </summary>
        public RideViewModel Load(string name)
        {
            var detail = Get<WorkoutViewModel>();
            var workout = Get<ICanQueryByLinq<Workout>>().Query().ToList().Single(x => x.Name == name);
            detail.Model = new WorkoutModel { Id = workout.Id, Name = workout.Name, Duration = workout.Duration };
            detail.Load.Execute().Subscribe();
            // The loaded ride must be the only RideViewModel shown in the ride region, or Single
            // throws.
            return Shown(RegionNames.Ride).OfType<RideViewModel>().Single();
        }

        void Pair(string name)
        {
            var tile = Get<DeviceItemViewModel>();
            tile.Model = Get<DevicesModel>().Devices.Single(d => d.Device?.Hardware.Name == name);
            tile.Connect.Execute().Subscribe();
            // Each pairing gets two seconds of virtual time to connect.
            Wait(2);
        }

        public void Dispose()
        {
            // The player is closed before the device service is disposed, and the calendar host is
            // disposed last.
            Get<IRideService>().CloseCurrentPlayer();
            Get<IDeviceService>().Dispose();
            Calendar.Dispose();
        }

        internal sealed class TestSchedulers : ISchedulerProvider
        {
            public TestSchedulers(IScheduler scheduler)
            {
                // Main-thread work is queued on the historical scheduler, so it runs only when the
                // test advances time.
                MainThread = scheduler;
            }

            public IScheduler MainThread { get; }
        }

        private sealed class SoundLog : ISoundService
        {
            private readonly List<Sound> _sounds;

            public SoundLog(List<Sound> sounds)
            {
                _sounds = sounds;
            }

            public void PlayAlertSound(Sound sound) => _sounds.Add(sound);
        }
    }
}
