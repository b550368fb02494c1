namespace ElneTia.Client.Interfaces
{
    public interface IBatteryService { }
    public interface IChartImageService { }
    public interface ICryptographyService { }
    public interface IDeviceDataRecorder { }
    public interface IFakeIntervalService { }
    public interface IImageSizeService { }
    public interface IMemberPersistenceService { }
    public interface IRideDownloadService { }
    public interface ISchedulerProvider { }
    public interface IWorkoutFileReaderFactory { }
    public interface IWorkoutFileService { }
    public interface IActionTracker { }
    public interface IMessageBus { }
    public interface IFtpTestResultCalculator { }
    public interface IWorkoutPlayerFactory { }
    public interface IWorkoutRecordService { }
    public interface IWorkoutRecordFileService { }
    public interface IWorkoutRecorderFactory { }
    public interface IWorkoutCompletingListener { }
    public interface IRideServiceListener { }
    public interface IClientDeviceInfoTracker { }
    public interface IHttpGetClient { }
    public interface IFtpRecommendationService { }
    public interface IKeyboardShortcutHandler { }
    public interface IFeatureToggleService { }
    public interface ISoundService { }
    public interface IReleaseNotesService { }
    public interface IDispatcherService { }
}
