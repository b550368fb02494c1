/*
 * The serial radio that UserFacingDeviceDiscovery sweeps, adding nothing to IHardwareRadio.
 */
namespace ElneTia.Devices.Platform.CompuTrainer.Interfaces
{
    public interface INativeCompuTrainerConnector : ElneTia.Devices.HAL.IHardwareRadio { }
}
