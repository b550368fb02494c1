/*
 * Sets up the Mac client's presentation layer and starts its services through one IAccessor, which
 * acts as the service locator. PreWindowInitialize does only registration: it gives view-model
 * factories to the presentation engine, maps view-model types to view controllers for each named
 * region, registers the controllers that host nested regions, and attaches region behaviors.
 * PostWindowInitialize then resolves background services and initializes them in a fixed order.
 * Each step resolves its collaborators from Accessor when it runs, so the accessor must be able to
 * supply all of them at that point.
 */
using ElneTia.Client;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Regions.Behaviors;
using ElneTia.Mac.ViewControllers;
using ElneTia.Profiling;

namespace ElneTia.Mac
{
    public class Bootstrapper
    {
        /// <summary>
        /// Rejects a null accessor at construction with ArgumentNullException, so every later
        /// method can call Accessor.Get without a null check.
        /// </summary>
        public Bootstrapper( IAccessor accessor )
        {
            Accessor = accessor ?? throw new System.ArgumentNullException("accessor");
        }

        public IAccessor Accessor { get; }

        /// <summary>
        /// The presentation engine is resolved here once and passed to Configure, while the region
        /// registry and container manager are resolved inside their own helpers; no service is
        /// initialized on this path.
        /// </summary>
        public void PreWindowInitialize()
        {
            Configure( Accessor.Get<IPresentationEngine>() );

            RegisterViewControllers();
            RegisterRegionContainers();
            RegisterBehaviors();
        }

        /// <summary>
        /// Service start-up is kept apart from the registration done in PreWindowInitialize and
        /// consists only of InitializeServices.
        /// </summary>
        public void PostWindowInitialize()
        {
            InitializeServices();
        }

        /// <summary>
        /// Each Register call ties a view-model type to a region and passes a factory that resolves
        /// the view model from Accessor only when it is invoked, not at registration time; four go
        /// to Main and PlanPhasesViewModel goes to Plans.
        /// </summary>
        private void Configure( IPresentationEngine presentationEngine )
        {
            presentationEngine.Register<CalendarViewModel>( RegionNames.Main,
                () => Accessor.Get<CalendarViewModel>() );

            presentationEngine.Register<WorkoutsViewModel>( RegionNames.Main,
                () => Accessor.Get< WorkoutsViewModel>() );

            presentationEngine.Register<PlansRegionViewModel>( RegionNames.Main,
                () => Accessor.Get<PlansRegionViewModel>() );

            // Unlike the other factories, this one also assigns Model before returning, so
            // resolving DevicesViewModel from Accessor anywhere else does not perform that
            // assignment.
            presentationEngine.Register<DevicesViewModel>( RegionNames.Main,
                () =>
                    {
                        // Create the view model as normal
                        var viewModel = Accessor.Get<DevicesViewModel>();

                        // Pull the model from the IoC container and associate it to the existing view model
                        viewModel.Model = Accessor.Get<DevicesModel>();

                        return viewModel;
                    } );

            presentationEngine.Register<PlanPhasesViewModel>(RegionNames.Plans, 
                () => Accessor.Get<PlanPhasesViewModel>() );
        }

        /// <summary>
        /// Pairs each view-model type with the view controller that displays it, grouped by region:
        /// ShellContent, Main, Modal, Notification, Plans, Ride, RideNotification and Workouts; the
        /// optional boolean flags are passed by position and interpreted by IRegionRegistry, so
        /// copy them exactly when adding a similar entry.
        /// </summary>
        private void RegisterViewControllers()
        {
            IRegionRegistry regionRegistry = Accessor.Get<IRegionRegistry>();
            regionRegistry.Register<LoginViewModel,LoginViewController>( RegionNames.ShellContent, false, false );
            regionRegistry.Register<SyncViewModel,SyncViewController>( RegionNames.ShellContent, false, false );

            // Workouts and Plans pass controllerFunc so their controller instances come from
            // Accessor; RegisterRegionContainers registers these same controller types to host the
            // Workouts and Plans regions.
            regionRegistry.Register<WorkoutsViewModel,WorkoutsViewController>( RegionNames.Main, controllerFunc: () => Accessor.Get<WorkoutsViewController>() );
            regionRegistry.Register<MacOsCalendarViewModel, CalendarViewController>( RegionNames.Main );
            regionRegistry.Register<PlansRegionViewModel, PlansViewController>( RegionNames.Main, controllerFunc: () => Accessor.Get<PlansViewController>() );
            regionRegistry.Register<DevicesViewModel, DevicesViewController>( RegionNames.Main );

            regionRegistry.Register<AnnotationViewModel,AnnotationModalViewController>( RegionNames.Modal );
            regionRegistry.Register<PlannedActivityViewModel,PlannedActivityModalViewController>( RegionNames.Modal );
            regionRegistry.Register<WorkoutViewModel,WorkoutViewController>( RegionNames.Modal );
            regionRegistry.Register<ProfileViewModel,ProfileViewController>( RegionNames.Modal );
            regionRegistry.Register<SettingsViewModel,SettingsViewController>( RegionNames.Modal );
            regionRegistry.Register<SubscriptionViewModel,SubscriptionViewController>( RegionNames.Modal, false, false );
            regionRegistry.Register<SupportViewModel,SupportViewController>( RegionNames.Modal, false, false );
            regionRegistry.Register<VirtualPowerDeviceViewModel,VirtualPowerDeviceViewController>( RegionNames.Modal );
            regionRegistry.Register<DeviceViewModel,DeviceViewController>( RegionNames.Modal, false );
            regionRegistry.Register<DeviceHelpViewModel,DeviceHelpViewController>( RegionNames.Modal, false, false );
            regionRegistry.Register<WorkoutRecordViewModel,WorkoutRecordViewController>(RegionNames.Modal );
            regionRegistry.Register<SpindownViewModel,CalibrationViewController>( RegionNames.Modal, false, false );
            regionRegistry.Register<PlanViewModel,PlanViewController>( RegionNames.Modal );
            
            // Notifications
            regionRegistry.Register<Client.Desktop.ViewModels.Notifications.CalendarOnboardingViewModel,NotificationCalendarOnboardingViewController>( RegionNames.Notification, false, false );
            regionRegistry.Register<CalibrationFailureViewModel,NotificationCalibrationFailedViewController>( RegionNames.Notification, false, false );
            regionRegistry.Register<CalibrationSuccessViewModel,NotificationCalibrationSuccessViewController>( RegionNames.Notification, false, false );
            regionRegistry.Register<NotificationAntUsbOneViewModel,NotificationAntUsbOneViewController>( RegionNames.Notification, false, false );
            regionRegistry.Register<PowerBeamProSearchingViewModel,NotificationPowerBeamProSearchingViewController>(RegionNames.Notification, false, false);
            // PromptViewModel is registered here for Notification and again below for
            // RideNotification with the same controller type, so a prompt can be shown in either
            // region.
            regionRegistry.Register<ElneTia.Client.Desktop.ViewModels.Notifications.PromptViewModel,NotificationPromptViewController>( RegionNames.Notification, false, false );
            regionRegistry.Register<ElneTia.Client.Desktop.ViewModels.Notifications.RideInProgressViewModel,NotificationRideInProgressViewController>( RegionNames.Notification, false, false );
            regionRegistry.Register<ElneTia.Client.Desktop.ViewModels.Notifications.WorkoutRecordDeletionViewModel,NotificationWorkoutRecordDeletionViewController>(RegionNames.Notification, false, false);

            // Plans
            regionRegistry.Register<PlanPhasesViewModel, PlanPhasesViewController>(RegionNames.Plans, true, false);
            regionRegistry.Register<PlanCategoryPlansViewModel, PlanCategoryPlansViewController>(RegionNames.Plans, false, false);
            regionRegistry.Register<PlanSpecialtiesViewModel, PlanSpecialtiesViewController>(RegionNames.Plans, false, false);

            // Ride
            regionRegistry.Register<RideViewModel, RideShellViewController>( RegionNames.Ride, false, false );
            regionRegistry.Register<RideVideoSelectViewModel, RideVideoSelectionViewController>(RegionNames.Ride, false, false);
            regionRegistry.Register<Client.Desktop.ViewModels.Notifications.NoPowerViewModel, NotificationNoPowerViewController>(RegionNames.RideNotification, false, false);
            regionRegistry.Register<ElneTia.Client.Desktop.ViewModels.Notifications.WorkoutDataLossWarningViewModel, NotificationWorkoutDataLossWarningViewController>(RegionNames.RideNotification, false, false);
            regionRegistry.Register<ElneTia.Client.Desktop.ViewModels.Notifications.WorkoutEndViewModel, NotificationWorkoutEndViewController>(RegionNames.RideNotification, false, false);
            regionRegistry.Register<Client.Desktop.ViewModels.Notifications.FtpRecommendationViewModel, NotificationThresholdsViewController>(RegionNames.RideNotification, false, false);
            regionRegistry.Register<Client.Desktop.ViewModels.Notifications.FtpIsInvalidViewModel, NotificationFtpIsInvalidViewController>(RegionNames.RideNotification, false, false);
            regionRegistry.Register<ElneTia.Client.Desktop.ViewModels.Notifications.PromptViewModel, NotificationPromptViewController>(RegionNames.RideNotification, false, false);

            // Workouts
            regionRegistry.Register<AllWorkoutsViewModel, AllWorkoutsViewController>(RegionNames.Workouts);
            regionRegistry.Register<FavoriteWorkoutsViewModel, FavoriteWorkoutsViewController>(RegionNames.Workouts);
            regionRegistry.Register<TeamWorkoutsViewModel, TeamWorkoutsViewController>(RegionNames.Workouts);
            regionRegistry.Register<VideoWorkoutsViewModel,VideoWorkoutsViewController>(RegionNames.Workouts);
            regionRegistry.Register<CustomWorkoutsViewModel, CustomWorkoutsViewController>(RegionNames.Workouts);
        }

        /// <summary>
        /// CloseModalBehavior is attached to both Ride and ShellContent, and ShellContent also gets
        /// ShellContentBehavior; each Get call is separate, so whether the two regions share one
        /// CloseModalBehavior depends on how the accessor is configured.
        /// </summary>
        private void RegisterBehaviors()
        {
            IRegionRegistry regionRegistry = Accessor.Get<IRegionRegistry>();
            regionRegistry.Register( RegionNames.Ride, Accessor.Get<CloseModalBehavior>() );
            regionRegistry.Register( RegionNames.ShellContent, Accessor.Get<CloseModalBehavior>() );
            regionRegistry.Register( RegionNames.ShellContent, Accessor.Get<ShellContentBehavior>() );
        }

        /// <summary>
        /// Links each hosting controller to a region and a second region name:
        /// MainContentViewController with Main and ShellContent, while PlansViewController and
        /// WorkoutsViewController, both Main-region controllers above, are linked to Plans and
        /// Workouts with Main.
        /// </summary>
        private void RegisterRegionContainers()
        {
            IRegionContainerManager regionContainerManager = Accessor.Get<IRegionContainerManager>();
            regionContainerManager.Register<MainContentViewController>(RegionNames.Main, RegionNames.ShellContent, false);
            regionContainerManager.Register<PlansViewController>(RegionNames.Plans, RegionNames.Main, false);
            regionContainerManager.Register<WorkoutsViewController>(RegionNames.Workouts, RegionNames.Main, false);
        }

        /// <summary>
        /// The unnamed outer Profiler.Watch times the whole sequence and each named inner watch
        /// times one Initialize call; the steps run in order: recovery service, virtual power
        /// discovery, device start-up, member watcher, device-connected service, ride service, then
        /// the after-registration setup.
        /// </summary>
        private void InitializeServices()
        {
            using ( Profiler.Watch() )
            {
                using ( Profiler.Watch( "Initialize WorkoutRecordRecoveryService" ) )
                {
                    Accessor.Get<WorkoutRecordRecoveryService>().Initialize();
                }

                // Discovery is started before IDeviceStartupService.Initialize and has no named
                // watch, so its time shows only in the outer measurement.
                Accessor.Get<IVirtualPowerConnector>().StartVirtualPowerDeviceDiscovery();

                using ( Profiler.Watch( "Initialize IDeviceStartupService" ) )
                {
                    Accessor.Get<IDeviceStartupService>().Initialize();
                }

                using ( Profiler.Watch( "Initialize MacCurrentMemberWatcher" ) )
                {
                    Accessor.Get<MacCurrentMemberWatcher>().Initialize();

                }

                using ( Profiler.Watch( "Initialize DeviceConnectedService" ) )
                {
                    Accessor.Get<DeviceConnectedService>().Initialize();
                }

                using ( Profiler.Watch( "Initialize IRideService" ) )
                {
                    Accessor.Get<IRideService>().Initialize();
                }

                // Runs only after every service above has been initialized, still inside the outer
                // watch, and receives the same accessor.
                AfterIoCRegistrations.DoAfterRegistrationsSetup( Accessor );
            }
        }
    }
}
