/*
 * Declares sixteen service interfaces that have no members, so an implementer owes no method and a
 * holder of one can only pass it on or cast it. ClientDeviceInfoTracker and FeatureToggleService
 * implement two of them.
 */
namespace ElneTia.Client.Interfaces
{
    public interface IBatteryService { }
    public interface IChartImageService { }
    public interface ICryptographyService { }
    public interface IDeviceDataRecorder { }
    public interface IFakeIntervalService { }
    public interface IImageSizeService { }
    public interface IMemberPersistenceService { }
    public interface IWorkoutFileReaderFactory { }
    public interface IWorkoutFileService { }
    public interface IActionTracker { }
    public interface IMessageBus { }
    public interface IClientDeviceInfoTracker { }
    public interface IKeyboardShortcutHandler { }
    public interface IFeatureToggleService { }
    public interface IReleaseNotesService { }
    public interface IDispatcherService { }
}
