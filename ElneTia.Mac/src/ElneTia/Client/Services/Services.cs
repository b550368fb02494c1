/*
 * Declares thirteen service classes with empty bodies, eleven of them implementing a service
 * interface, so each name exists as a concrete type.
 */
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    public class BatteryService : IBatteryService { }
    public class ChartImageService : IChartImageService { }
    public class CryptographyService : ICryptographyService { }
    public class DeviceDataRecorder : IDeviceDataRecorder { }
    public class FakeIntervalService : IFakeIntervalService { }
    public class ImageSizeService : IImageSizeService { }
    public class MemberPersistenceService : IMemberPersistenceService { }
    public class WorkoutFileReaderFactory : IWorkoutFileReaderFactory { }
    public class WorkoutFileService : IWorkoutFileService { }
    public class ActionTracker : IActionTracker { }
    public class MessageBus : IMessageBus { }
    /// <summary>
    /// These two implement no interface.
    /// </summary>
    public class ClientSettingsTracker { }
    public class RideDeviceTracker { }
}
