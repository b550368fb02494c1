/*
 * Builds the application's dependency graph in the process-wide TinyIoC container, in two stages.
 * ConfigurePrioritized registers the system info provider, file store, file logger and reporting
 * service, then resolves and initializes the reporting service and file logger straight away.
 * Configure then registers the rest of the desktop client: services, device hardware connectors
 * and filters, API adapters, model caches, persistors, navigation and view models. It ends by
 * opening the SQLite container file and handing the shared accessor to WebCommands. Configure
 * registers none of the four stage-one services itself, so any type built on them resolves only
 * after ConfigurePrioritized has run.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Reactive.Concurrency;
using AppKit;
using TinyIoC;
using ElneTia.Adapter;
using ElneTia.Client;
using ElneTia.Client.Api;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.EventHandlers;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Listeners;
using ElneTia.Client.Mac.Services;
using ElneTia.Client.OneOffScripts;
using ElneTia.Client.Reporting;
using ElneTia.Client.Services;
using ElneTia.Client.Services.Persistors;
using ElneTia.Client.SQLite;
using ElneTia.Client.Views;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Abstractions;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Devices.HAL.Bluegiga.Interfaces;
using ElneTia.Devices.HAL.Bluetooth.Interfaces;
using ElneTia.Devices.HAL.CompuTrainer.Interfaces;
using ElneTia.Devices.Mac;
using ElneTia.Devices.Mac.CompuTrainer;
using ElneTia.Devices.Platform.ANT;
using ElneTia.Devices.Platform.ANT.Interfaces;
using ElneTia.Devices.Platform.AndroidAnt;
using ElneTia.Devices.Platform.Bluetooth.Devices;
using ElneTia.Devices.Platform.CompuTrainer.Devices;
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;
using ElneTia.Devices.iOS.Bluetooth;
using ElneTia.Domain.Client.SQLite;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Interfaces.ImplementationUtil;
using ElneTia.Lookup;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Services;
using ElneTia.Mac.ViewControllers;
using ElneTia.NonPortable;
using ElneTia.NonPortable.Extensions;
using ElneTia.NonPortable.Http;
using ElneTia.SQLite;
using ElneTia.Shared.Services.Interfaces;
using static ElneTia.Shared.Services.Services;
using ElneTia.Extensions;
using ElneTia.FilePersistor;

namespace ElneTia.Mac
{
    /// <summary>
    /// Static registration entry points that fill TinyIoCContainer.Current. Both methods work on
    /// that one shared container, so whatever either registers is visible to every later Resolve in
    /// the process.
    /// </summary>
    public static class TinyIoCConfig
    {
        /// <summary>
        /// Registers and starts the services needed first. Two of them are resolved inside the
        /// method, so they are constructed and initialized here rather than on first use elsewhere.
        /// </summary>
        public static void ConfigurePrioritized()
        {
            // This is the same object as TinyIoCContainer.Current, which the Resolve calls below
            // use directly.
            var container = TinyIoCContainer.Current;

            // The system info provider is registered first, because the file logger's Initialize
            // call below takes it as its argument.
            container.Register<ISystemInfoProvider, SystemInfoProvider>().AsSingleton();
            container.Register<IFileStore, FileStore>().AsSingleton();
            container.Register<IFileLogger, Client.Services.FileLogger>().AsSingleton();
            container.Register<Client.Interfaces.IReportingService, MacRaygunReportingService>().AsSingleton();
            
            // Resolving the singleton constructs the reporting service now, and Initialize runs
            // before the file logger is set up.
            TinyIoCContainer.Current.Resolve<Client.Interfaces.IReportingService>().Initialize();

            // The cast needs the IFileLogger registration above to yield a FileLogger. If a
            // different implementation were registered, the cast would throw here at startup.
            var fileLogger = (FileLogger) TinyIoCContainer.Current.Resolve<IFileLogger>();
            // Initialize receives the singleton ISystemInfoProvider registered a few lines up.
            // Because it is a singleton, later consumers resolve that same instance.
            fileLogger.Initialize(TinyIoCContainer.Current.Resolve<ISystemInfoProvider>());

         }

        /// <summary>
        /// Registers every remaining service, view model and controller, then sets up the SQLite
        /// container and WebCommands. The app parameter is not read in this method. Most entries
        /// are AsSingleton, so one instance is shared per process; a few are AsMultiInstance, so
        /// each resolve builds a new one.
        /// </summary>
        public static void Configure(NSApplicationDelegate app)
        {
            var container = TinyIoCContainer.Current;
            // The accessor is built before any registration so that the very same object can be
            // registered as IAccessor below and passed to WebCommands.Initialize at the end.
            var accessor = new Accessor(container);

            container.Register<Calendar>().AsSingleton();
            container.Register<IProfiler, Profiler>().AsSingleton();
            // Registering an existing instance makes every resolve of IAccessor return that
            // accessor, rather than having the container construct a new one.
            container.Register<IAccessor, Accessor>(accessor);
            container.Register<IAccountStore, AccountStore>().AsSingleton();
            container.Register<IAppLauncher, AppLauncher>().AsSingleton();
            container.Register<IAppUpdateService, AppUpdateService>().AsSingleton();
            container.Register<IAppDataInitializationService, AppDataInitializationService>().AsSingleton();
            container.Register<IAssemblyLocator, AssemblyLocator>().AsSingleton();
            container.Register<IBatteryService, BatteryService>().AsSingleton();
            container.Register<ICalendarDataSource, EagerCalendarDataSource>().AsSingleton();
            container.Register<ICalendarOnboardingService, DesktopCalendarOnboardingService>().AsSingleton();
            container.Register<ICalendarOnboardingPopupService, DesktopCalendarOnboardingPopupService>().AsSingleton();
            container.Register<IChartImageService, ChartImageService>().AsSingleton();
            container.Register<ICryptographyService, CryptographyService>().AsSingleton();
            container.Register<IDeviceDataRecorder, DeviceDataRecorder>();
            container.Register<ElneTia.Devices.Client.Interfaces.IDeviceService, ElneTia.Devices.Client.DeviceService>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.IDeviceDiscoveryTracking, ElneTia.Devices.Client.DeviceDiscoveryTracking>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.IUserFacingDeviceDiscovery, ElneTia.Devices.Client.UserFacingDeviceDiscovery>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.IDualbandDetector, ElneTia.Devices.Client.Interfaces.FakeDualbandDetector>().AsSingleton();
            container.Register<ElneTia.Client.Interfaces.IDiagnosticService, ElneTia.Client.Services.Mac.DiagnosticService>().AsSingleton();
            container.Register<IDispatcherService, DispatcherService>().AsSingleton();
            container.Register<IElectronInstallerService, ElectronInstallerService>().AsSingleton();
            container.Register<IElectronMigrationService, ElectronMigrationService>().AsSingleton();
            container.Register<IEmbeddedResourceService, EmbeddedResourceService>().AsSingleton();
            container.Register<IFakeIntervalService, FakeIntervalService>().AsSingleton();
            container.Register<IFeatureToggleService, MacFeatureToggleService>().AsSingleton();
            container.Register<IFilePathProvider, FilePathProvider>().AsSingleton();
            container.Register<IHttpClient, ElneTia.Mac.Services.HttpClient>().AsSingleton();
            container.Register<IHttpGetClient, HttpGetClient>().AsSingleton();
            container.Register<IImageSizeService, ImageSizeService>().AsSingleton();
            container.Register<IJsonConvert, JsonConvert>().AsSingleton();
            container.Register<IMemberService, MemberService>().AsSingleton();
            container.Register<IMemberPersistenceService, MemberPersistenceService>().AsSingleton();
            container.Register<IMemberModelService, MemberModelService>().AsSingleton();
            container.Register<IMessageBus, MessageBus>().AsSingleton();
            container.Register<INavigationEngine, NavigationEngine>().AsSingleton();
            container.Register<INetworkConnectivityService, NetworkConnectivityService>().AsSingleton();
            container.Register<IRideDownloadService, RideDownloadService>().AsSingleton();
            container.Register<ISchedulerProvider, SchedulerProvider>().AsSingleton();
            container.Register<ISqliteCommandLoader, SqliteCommandLoader>().AsSingleton();
            container.Register<ISchemaEvolver, SchemaEvolver>().AsSingleton();
            container.Register<ISQLiteMapper, SQLiteMapper>().AsSingleton();
            container.Register<ISoundService, ElneTia.Mac.Services.SoundService>().AsSingleton();
            container.Register<ISynchronizationService, SynchronizationService>().AsSingleton();
            // The instance is shared, but its delegate is called on each read, so consumers get
            // the current time in UTC, not a value fixed at registration.
            container.Register<ITimeProvider>(new TimeProvider(() => DateTimeOffset.UtcNow));
            container.Register<ElneTia.Devices.Client.Interfaces.Devices.ITrainerModeFactory, ElneTia.Devices.Client.TrainerModes.TrainerModeFactory>().AsSingleton();
            container.Register<IUrlService, ElneTia.Mac.Services.UrlService>().AsSingleton();
            container.Register<IWorkoutEncryptionService, WorkoutEncryptionService>().AsSingleton();
            container.Register<IWorkoutFileReaderFactory, WorkoutFileReaderFactory>().AsSingleton();
            container.Register<IWorkoutFileService, WorkoutFileService>().AsSingleton();
            container.Register<IMemberWorkoutModelService, MemberMemberWorkoutModelService>().AsSingleton();
            container.Register<IActionTracker, ActionTracker>().AsSingleton();
            container.Register<SleepRideListener>().AsSingleton();
            container.Register<RideServiceSoundListener>().AsSingleton();
            container.Register<SyncRideLifecycleListener>().AsSingleton();
            container.Register<WorkoutPlayerFactory>().AsSingleton();
            // A factory that resolves the concrete singleton lets IRideService and
            // IWorkoutPlayerFactory share one WorkoutPlayerFactory. The lambda runs on each
            // resolve and returns whatever the WorkoutPlayerFactory registration above yields.
            container.Register<IRideService>((c, p) => c.Resolve<WorkoutPlayerFactory>());
            container.Register<IWorkoutPlayerFactory>((c, p) => c.Resolve<WorkoutPlayerFactory>());
            container.Register<WorkoutRecordService>().AsSingleton();
            // The same forwarding pattern: IWorkoutRecordService resolves to the single
            // WorkoutRecordService registered just above.
            container.Register<IWorkoutRecordService>((c, p) => c.Resolve<WorkoutRecordService>());
            container.Register<WorkoutRecordFileService>().AsSingleton();
            // IWorkoutRecordFileService, IWorkoutRecorderFactory and IWorkoutRecordFileReader all
            // forward to one WorkoutRecordFileService, so state held by that object is seen
            // through all three interfaces.
            container.Register<IWorkoutRecordFileService>((c, p) => c.Resolve<WorkoutRecordFileService>());
            container.Register<IWorkoutRecorderFactory>((c, p) => c.Resolve<WorkoutRecordFileService>());
            container.Register<IWorkoutRecordFileReader>((c, p) => c.Resolve<WorkoutRecordFileService>());
            // Each of the three listener registrations gets a distinct name, the implementation's
            // full type name. This way they sit side by side under IRideServiceListener instead of
            // replacing each other. Each lambda hands back the concrete singleton registered above
            // through the captured container.
            container.Register<ElneTia.Client.Interfaces.IRideServiceListener>((c, _) => container.Resolve<SleepRideListener>(),
                    typeof(SleepRideListener).FullName);
            container.Register<ElneTia.Client.Interfaces.IRideServiceListener>((c, _) => container.Resolve<RideServiceSoundListener>(),
                    typeof(RideServiceSoundListener).FullName);
            container.Register<ElneTia.Client.Interfaces.IRideServiceListener>((c, _) => container.Resolve<SyncRideLifecycleListener>(),
                    typeof(SyncRideLifecycleListener).FullName);
            container.Register<ITextService, TextService>().AsSingleton();
            // The generic Register(instance) overload infers its type from the argument's static
            // type. The cast makes the registration key IDeviceScheduler rather than whatever type
            // DeviceSchedulerWrapper.Create returns.
            container.Register((ElneTia.Devices.Client.Interfaces.IDeviceScheduler) DeviceSchedulerWrapper.Create());
            container.Register<ElneTia.Devices.Client.Interfaces.IDeviceController, ElneTia.Devices.Client.DeviceController>().AsSingleton();
            container.Register<TrainerService>().AsSingleton();
            // ITrainerService and ITrainerModeManager both forward to the single TrainerService. A
            // trainer mode change made through one interface therefore acts on the same object the
            // other exposes.
            container.Register<ElneTia.Client.Interfaces.ITrainerService>((c, p) => c.Resolve<TrainerService>());
            container.Register<ElneTia.Devices.Client.ITrainerModeManager>((c, p) => c.Resolve<TrainerService>());
            container.Register<ElneTia.Devices.Client.Interfaces.IDeviceLifecycleController, ElneTia.Devices.Client.DeviceLifecycleController>().AsSingleton();
            container.Register<IFtpRecommendationService, DesktopFtpRecommendationService>().AsSingleton();
            container.Register<IFtpTestResultCalculator, FtpTestResultCalculator>().AsSingleton();
            // RegisterMultiple adds one registration for each listed type under
            // IWorkoutCompletingListener, so resolving all of them yields three listeners.
            // SyncRideLifecycleListener is also registered above as an IRideServiceListener.
            container.RegisterMultiple<IWorkoutCompletingListener>(new[]
                {
                    typeof(MemberRecommendationsWorkoutCompletingListener),
                    typeof(UploadLogsOnWorkoutCompletingListener),
                    typeof(SyncRideLifecycleListener)
                }).AsSingleton();
            // The cadence, heart rate, speed and power update filters are each a singleton behind
            // their own interface. Every consumer of a filter type therefore shares one filter
            // instance.
            container.Register<ElneTia.Devices.Client.Interfaces.ICadenceUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.CadenceUpdateFilter>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.IHeartRateUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.HeartRateUpdateFilter>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.ISpeedUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.SpeedUpdateFilter>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.IPowerUpdateFilter, ElneTia.Devices.Client.HierarchyFilters.PowerUpdateFilter>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.IPowerMatchHelper, ElneTia.Devices.Client.PowerMatchHelper>().AsSingleton();
            container.Register<ElneTia.Devices.Client.Interfaces.ISpeedSpikeFilter, ElneTia.Devices.Client.SpeedSpikeFilter>().AsSingleton();
            container.Register<IKeyboardShortcutHandler, KeyboardShortcutHandler>().AsSingleton();
            container.Register<DevicesModel>().AsSingleton();
            container.Register<VirtualDeviceModel>().AsSingleton();
            container.Register<IDeviceStartupService, DeviceStartupServiceDesktop>().AsSingleton();
            container.Register<IDeviceAutoconnector, DeviceAutoconnector>().AsSingleton();
            // DevicePersistence is registered as multi-instance under both interfaces. Each
            // resolve of either interface constructs a new DevicePersistence, and the two are not
            // the same object.
            container.Register<ElneTia.Devices.Client.Interfaces.IAntDeviceIdentityChangedListener, DevicePersistence>().AsMultiInstance();
            container.Register<IDevicePersistence, DevicePersistence>().AsMultiInstance();
            container.Register<DeviceConnectedService>().AsSingleton();
            // The Bluegiga and Android ANT slots get dummy or null connectors, while Bluetooth,
            // ANT and CompuTrainer get real Mac or iOS implementations. Consumers of the interface
            // receive whichever class is bound here.
            container.Register<ElneTia.Devices.HAL.Bluegiga.Interfaces.IBluegigaHardwareConnector, ElneTia.Devices.HAL.Bluegiga.DummyBluegigaHardwareConnector>().AsSingleton();
            container.Register<ElneTia.Devices.HAL.Bluetooth.Interfaces.IBluetoothHardwareConnector, ElneTia.Devices.iOS.Bluetooth.BluetoothHardwareConnector>().AsSingleton();
            container.Register<ElneTia.Devices.Platform.ANT.IAntPendingDevicesTracker, ElneTia.Devices.Platform.ANT.AntPendingDevicesTracker>().AsSingleton();
            container.Register<ElneTia.Devices.HAL.ANT.Interfaces.IANTHardwareConnector, ElneTia.Devices.Mac.ANTHardwareConnector>().AsSingleton();
            container.Register<ElneTia.Devices.HAL.AndroidAnt.IAndroidAntHardwareConnector, ElneTia.Devices.HAL.AndroidAnt.NullAndroidAntHardwareConnector>().AsSingleton();
            container.Register<ElneTia.Devices.Platform.AndroidAnt.IAndroidAntDeviceConnectorManager, ElneTia.Devices.HAL.AndroidAnt.NullAndroidAntDeviceConnectorManager>().AsSingleton();
            // The native CompuTrainer connector and the platform CompuTrainer connector are bound
            // under separate interfaces from different namespaces, one for each layer.
            container.Register<ElneTia.Devices.Platform.CompuTrainer.Interfaces.INativeCompuTrainerConnector, ElneTia.Devices.Mac.CompuTrainer.NativeCompuTrainerConnector>().AsSingleton();
            container.Register<ElneTia.Devices.HAL.CompuTrainer.Interfaces.ICompuTrainerConnector, ElneTia.Devices.Platform.CompuTrainer.Devices.CompuTrainerConnector>().AsSingleton();
            container.Register<IANTCommandQueue, ANTCommandQueue>().AsSingleton();
            container.Register<IAntChannelTracker, AntChannelTracker>().AsSingleton();
            container.Register<IAntConnector, AntConnector>().AsSingleton();
            container.Register<AntConnectionQualityReporter>().AsSingleton();
            container.Register<IReleaseNotesService, ReleaseNotesService>().AsSingleton();
            container.Register<IMemberModelService, MemberModelService>().AsSingleton();
            container.Register<IDeviceModelService, DeviceModelService>().AsSingleton();
            container.Register<Client.Desktop.Interfaces.IPhysicalDeviceModelFactory, PhysicalDeviceModelFactory>().AsSingleton();
            // These API client classes are registered under their concrete types as singletons, so
            // they are resolved by class rather than through an interface.
            container.Register<ApiClientContext>().AsSingleton();
            container.Register<ApplicationLogs>().AsSingleton();
            container.Register<Members>().AsSingleton();
            container.Register<Notes>().AsSingleton();
            container.Register<Subscription>().AsSingleton();
            container.Register<Teams>().AsSingleton();
            container.Register<WorkoutFavorites>().AsSingleton();
            container.Register<WorkoutRecords>().AsSingleton();
            container.Register<IDisableHoverManager, DisableHoverManager>().AsSingleton();
            container.Register<IMasterAdapter, MasterAdapter>().AsSingleton();
            container.Register<IMasterLookup, MasterLookup>().AsSingleton();
            // All three lookups are registered as multiple implementations of ILookup, so
            // resolving all ILookup registrations yields the team, trainer and plan lookups
            // together.
            container.RegisterMultiple<ILookup>(new[]
                {
                    typeof(Client.Api.Adapters.V1.TeamLookup),
                    typeof(Client.Api.Adapters.V1.TrainerLookup),
                    typeof(Client.Api.Adapters.V1.PlanLookup)
                });
            // Each IAdapter binding is keyed by its closed generic type, meaning the source domain
            // type plus the target model type. Adapters that share a source but target different
            // models do not collide.
            container.Register<IAdapter<
                    Client.Domain.AntManufacturer,
                    Model.AntManufacturerModel>, Client.Api.Adapters.V1.AntManufacturerAdapter>().AsSingleton();
            container.Register<
                    IAdapter<Client.Api.Adapters.V1.CourseDataBundle, Model.SimpleFilePointModel>,
                    Client.Api.Adapters.V1.CourseDataAdapter>().AsSingleton();
            container.Register<IAdapter<Client.Domain.DeviceDetail, Model.DeviceDetailModel>, Client.Api.Adapters.V1.DeviceDetailAdapter>().AsSingleton();
            container.Register<
                    IAdapter<Client.Domain.DynamicContent, Model.DynamicContentModel>,
                    Client.Api.Adapters.V1.DynamicContentAdapter>().AsSingleton();
            container.Register<
                        IAdapter<Shared.Services.Domain.IntervalData, Model.IntervalModel>,
                        Client.Api.Adapters.V1.IntervalDataAdapter>()
                    .AsSingleton();
            container.Register<IAdapter<Client.Domain.Plan, Model.PlanModel>, Client.Api.Adapters.V1.PlanAdapter>().AsSingleton();
            container.Register<IAdapter<Client.Domain.PlanCategory,
                        Model.PlanCategoryModel>,
                    Client.Api.Adapters.V1.PlanCategoryAdapter>().AsSingleton();
            container.Register<IAdapter<Client.Domain.Team, Model.TeamModel>, Client.Api.Adapters.V1.TeamAdapter>().AsSingleton();
            container.Register<IAdapter<Client.Domain.Trainer, Model.TrainerModel>, Client.Api.Adapters.V1.TrainerAdapter>().AsSingleton();
            // Both this adapter and the next convert WorkoutData. Their target models differ
            // (WorkoutDataModel versus WorkoutPointModel), so the two are separate registrations.
            container.Register<IAdapter<Shared.Services.Domain.WorkoutData, Model.WorkoutDataModel>,
                        Client.Api.Adapters.V1.WorkoutDataAdapter
                    >()
                    .AsSingleton();
            container.Register<IAdapter<Shared.Services.Domain.WorkoutData, Model.WorkoutPointModel>,
                        Client.Api.Adapters.V1.WorkoutDataJsonAdapter
                    >()
                    .AsSingleton();
            // The same applies to WorkoutDataBundle, which maps to JsonPackageModel here and to
            // JsonFullStoragePackageModel in the next registration.
            container.Register<IAdapter<Shared.Services.Domain.WorkoutDataBundle, Model.JsonPackageModel>,
                        Client.Api.Adapters.V1.WorkoutDataBundleAdapter
                    >()
                    .AsSingleton();
            container.Register<IAdapter<
                    Shared.Services.Domain.WorkoutDataBundle,
                    Model.JsonFullStoragePackageModel>, Client.Api.Adapters.V1.WorkoutDataBundleJsonAdapter>().AsSingleton();
            container.Register<IAdapter<
                        Client.Domain.WorkoutRecord,
                        Model.NoteUpdateModel
                    >,
                        Client.Api.Adapters.V1.NotesAdapter>()
                    .AsSingleton();
            // Sync adapters are AsMultiInstance, unlike the IAdapter singletons above. Every
            // resolve constructs a new adapter, so no adapter instance is shared between
            // consumers.
            container.Register<ISyncAdapter<Client.Domain.Annotation, Model.V1.AnnotationModel>,
                        Client.Api.Adapters.V1.AnnotationAdapter>()
                    .AsMultiInstance();
            container.Register<
                        ISyncAdapter<Client.Domain.CalendarRecurrence,
                            Model.V1.CalendarRecurrenceModel>,
                        Client.Api.Adapters.V1.CalendarRecurrenceAdapter>
                    ()
                    .AsMultiInstance();
            // The member and workout sync adapters use V2 API models, and the workout record
            // adapter uses the V3 model. The rest of the sync adapters use V1 models.
            container.Register<ISyncAdapter<Client.Domain.Member, Model.V2.MemberModel>, Client.Api.Adapters.V2.MemberAdapter>().AsMultiInstance();
            container.Register<
                        ISyncAdapter<Client.Domain.PlannedActivity,
                            Model.V1.PlannedActivityModel>,
                        Client.Api.Adapters.V1.PlannedActivityAdapter>
                    ()
                    .AsMultiInstance();
            container.Register<
                    ISyncAdapter<Client.Domain.PlannedActivityGroup, Model.V1.PlannedActivityGroupModel>,
                    Client.Api.Adapters.V1.PlannedActivityGroupAdapter>().AsMultiInstance();
            container.Register<ISyncAdapter<Client.Domain.Workout, Model.V2.WorkoutModel>, Client.Api.Adapters.V2.WorkoutAdapter>().AsMultiInstance();
            container.Register<ISyncAdapter<Client.Domain.WorkoutRecord, Model.V3.WorkoutRecordModel>, Client.Api.Adapters.WorkoutRecordAdapter>().AsMultiInstance();
            container.Register<ISyncAdapter<Client.Domain.WorkoutTag, Model.WorkoutTagModel>, Client.Api.Adapters.V1.WorkoutTagAdapter>().AsMultiInstance();
            // bluetooth device factories
            container.RegisterMultiple<ElneTia.Devices.Platform.Bluetooth.IBluetoothDeviceFactory>(new[]
                {
                    typeof(HeartRateFactory), typeof(SpeedCadenceFactory), typeof(CyclingPowerFactory),
                    typeof(InrideFactory), typeof(InRideTwoFactory), typeof(KineticSmartControlFactory),
                    typeof(TacxFactory), typeof(KickrFactory), typeof(OneUpUsaFactory), typeof(PowerBeamProFactory), typeof(FtmsFactory), typeof(EliteFactory),
                    typeof(EmotionFactory), typeof(WattBikeFactory)
                }).AsSingleton();
            // Three calibration state handlers are registered as singletons under
            // IDeviceServiceStateHandler: two for spindown and one for zero calibration.
            container.RegisterMultiple<ElneTia.Devices.Client.Interfaces.IDeviceServiceStateHandler>(new[]
                {
                    typeof(SpindownCalibrationHandler), typeof(InrideSpindownCalibrationHandler), typeof(ZeroCalibrationHandler)
                }).AsSingleton();
            // Each model cache below is registered once as a concrete singleton and then exposed
            // through several interfaces by forwarding factories. Every interface view of a cache
            // reads and writes the same instance.
            container.Register<MemberModelCache>().AsSingleton();
            container.Register<RideModelCache>().AsSingleton();
            container.Register<IRideModelCache>((c, p) => c.Resolve<RideModelCache>());
            container.Register<MemberWorkoutModelCache>().AsSingleton();
            container.Register<IModelCache<MemberWorkoutModel>>((c, p) => c.Resolve<MemberWorkoutModelCache>());
            container.Register<TeamMemberWorkoutModelCache>().AsSingleton();
            container.Register<IModelCache<TeamMemberWorkoutModel>>((c, p) => c.Resolve<TeamMemberWorkoutModelCache>());
            // Both the TeamModel cache interfaces forward to TeamMemberWorkoutModelCache, the same
            // object that serves IModelCache<TeamMemberWorkoutModel> above.
            container.Register<IModelCache<TeamModel>>((c, p) => c.Resolve<TeamMemberWorkoutModelCache>());
            container.Register<ISearchModelCache<TeamModel>>((c, p) => c.Resolve<TeamMemberWorkoutModelCache>());
            container.Register<WorkoutModelCache>().AsSingleton();
            // WorkoutModelCache answers filtered queries (WorkoutFilterModel), lookups keyed by
            // int, and plain cache access, all through one shared instance.
            container.Register<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>((c, p) => c.Resolve<WorkoutModelCache>());
            container.Register<IIndexedModelCache<WorkoutModel, int>>((c, p) => c.Resolve<WorkoutModelCache>());
            container.Register<IModelCache<WorkoutModel>>((c, p) => c.Resolve<WorkoutModelCache>());
            container.Register<WorkoutRecordModelCache>().AsSingleton();
            // WorkoutRecordModelCache is indexed by string keys, whereas WorkoutModelCache above
            // is indexed by int.
            container.Register<IIndexedModelCache<WorkoutRecordModel, string>>((c, p) => c.Resolve<WorkoutRecordModelCache>());
            container.Register<ISearchModelCache<WorkoutRecordModel>>((c, p) => c.Resolve<WorkoutRecordModelCache>());
            container.Register<IModelCache<WorkoutRecordModel>>((c, p) => c.Resolve<WorkoutRecordModelCache>());
            container.Register<VideoGroupModelCache>().AsSingleton();
            container.Register<ISearchModelCache<VideoGroupModel>>((c, p) => c.Resolve<VideoGroupModelCache>());
            container.Register<IModelCache<VideoGroupModel>>((c, p) => c.Resolve<VideoGroupModelCache>());
            container.Register<IVideoPublishers, VideoPublishers>().AsSingleton();
            container.Register<IVirtualPowerDiscovery, VirtualPowerDiscovery>().AsSingleton();
            container.Register<IVirtualPowerConnector, VirtualPowerConnector>().AsSingleton();
            container.Register<TrainerSettingsModelCache>().AsSingleton();
            container.Register<IModelCache<TrainerSettingsModel>>((c, p) => c.Resolve<TrainerSettingsModelCache>());
            container.Register<IMasterPersistor, MasterFilePersistor>().AsSingleton();
            // Each IFilePersistor is keyed by the data type it stores. Generic registrations for
            // different type arguments are independent entries.
            container.Register<IFilePersistor<ICourseData>, CourseDataPersistor>().AsSingleton();
            container.Register<IFilePersistor<ICourseIntervalData>, CourseIntervalDataPersistor>().AsSingleton();
            container.Register<IFilePersistor<IIntervalData>, IntervalDataPersistor>().AsSingleton();
            container.Register<IFilePersistor<IExtendInterval>, ExtendIntervalPersistor>().AsSingleton();
            container.Register<IFilePersistor<IWorkoutData>, WorkoutDataPersistor>().AsSingleton();
            container.Register<IFilePersistor<LogLine>, LogLinePersistor>().AsSingleton();
            // WorkoutRecord uses NullPersistor, so requests for an IFilePersistor of WorkoutRecord
            // resolve to that class rather than to a file-based persistor.
            container.Register<IFilePersistor<Client.Domain.WorkoutRecord>, NullPersistor<Client.Domain.WorkoutRecord>>().AsSingleton();
            container.Register<ICommitEventHandler, EntitiesPersistedEventHandler>().AsSingleton();

            // These helpers receive the same container, and their registrations are added between
            // the persistors above and the model services below.
            TinyIoCRegistrations.RegisterUnitOfWorkAndRepositories(container);
            TinyIoCRegistrations.RegisterQueries(container);
                
            container.Register<WorkoutRecordModelService>().AsSingleton();
            // IWorkoutRecordModelService forwards to the WorkoutRecordModelService singleton
            // registered on the line before.
            container.Register<IWorkoutRecordModelService>((c, p) => c.Resolve<WorkoutRecordModelService>());
            container.Register<PresentationEngine>().AsSingleton();
            // PresentationEngine acts as both IPresentationEngine and IRegionRegistry. Regions
            // registered through one interface belong to the same engine used for presenting.
            container.Register<IPresentationEngine>((c, p) => c.Resolve<PresentationEngine>());
            container.Register<IRegionRegistry>((c, p) => c.Resolve<PresentationEngine>());
            container.Register<IRegionContainerManager, RegionContainerManager>().AsSingleton();
            container.Register<IPlanService, PlanService>()
                .AsSingleton();
            container.Register<IPlanNavigation, PlanNavigation>()
                .AsSingleton();
            container.Register<IPlanPhasesNavigation, PlanPhasesNavigation>()
                .AsSingleton();
            container.Register<IPlanCategoryPlansNavigation, PlanCategoryPlansNavigation>()
                .AsSingleton();
            container.Register<IPlanSpecialtiesNavigation, PlanSpecialtiesNavigation>()
                .AsSingleton();
            container.Register<IProfileNavigation, ProfileNavigation>()
                .AsSingleton();
            // These four closed generic registrations bind specific view model tabs. The open
            // generic registration after them covers any other type argument.
            container.Register<IWorkoutsTabNavigation<CustomWorkoutsViewModel>, WorkoutsTabNavigation<CustomWorkoutsViewModel>>();
            container.Register<IWorkoutsTabNavigation<FavoriteWorkoutsViewModel>, WorkoutsTabNavigation<FavoriteWorkoutsViewModel>>();
            container.Register<IWorkoutsTabNavigation<TeamWorkoutsViewModel>, WorkoutsTabNavigation<TeamWorkoutsViewModel>>();
            container.Register<IWorkoutsTabNavigation<VideoWorkoutsViewModel>, WorkoutsTabNavigation<VideoWorkoutsViewModel>>();
            // With the open generic mapping, a request for IWorkoutsTabNavigation of any view
            // model type not listed above is built as WorkoutsTabNavigation of that same type.
            container.Register(typeof(IWorkoutsTabNavigation<>), typeof(WorkoutsTabNavigation<>));
            container.Register<ShellViewModel>().AsSingleton();
            container.Register<VirtualPowerDeviceViewModel>().AsSingleton();
            // View controllers and view models are registered as singletons, so each resolve
            // returns the same controller or view model instance for the life of the process.
            container.Register<MainContentViewController>().AsSingleton();
            container.Register<PlansViewController>().AsSingleton();
            container.Register<WorkoutsViewController>().AsSingleton();
            container.Register<FiltersViewModel>().AsSingleton();
            container.Register<WorkoutsViewModel>().AsSingleton();
            // Resolving CalendarViewModel by its own type yields the Mac-specific
            // MacOsCalendarViewModel subclass, kept as a singleton.
            container.Register<CalendarViewModel, MacOsCalendarViewModel>().AsSingleton();
            // Presenting either the FTP recommendation model or the invalid-FTP model goes through
            // the single ShellViewModel instance.
            container.Register<IPresentModel<FtpRecommendationModel>>((c, p) => c.Resolve<ShellViewModel>());
            container.Register<IPresentModel<FtpIsInvalidModel>>((c, p) => c.Resolve<ShellViewModel>());
            // IOneOffScript currently has one registered implementation. RegisterMultiple lets
            // more be added later and resolved together.
            container.RegisterMultiple<IOneOffScript>(new[]
                {
                    typeof(RenameOutdoorRideImageFilesToNewFormat)
                });
            container.Register<IClientDeviceInfoTracker, MacDeviceInfoTracker>().AsSingleton();
            container.Register<ClientSettingsTracker>().AsSingleton();
            container.Register<RideDeviceTracker>().AsSingleton();

            // The SQLite container is set up only after every registration above. Its file
            // location is built from the ApplicationData special folder plus the name
            // Container.sqlite, then turned into a file URL.
            TinyIoCRegistrations.InstantiateAndRegisterSqliteContainer(
                container, 
                new FileId(SpecialFolder.ApplicationData.ToContainer(), "Container.sqlite").ToFileUrl());

            // WebCommands receives the same accessor instance that was registered as IAccessor
            // near the start of this method.
            WebCommands.Initialize(accessor);
        }
    }
}
