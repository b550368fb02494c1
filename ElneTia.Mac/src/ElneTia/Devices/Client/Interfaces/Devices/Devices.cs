/*
 * Declares the empty trainer mode factory interface that TrainerModeFactory implements.
 */
namespace ElneTia.Devices.Client.Interfaces.Devices
{
    public interface ITrainerModeFactory { }
}
