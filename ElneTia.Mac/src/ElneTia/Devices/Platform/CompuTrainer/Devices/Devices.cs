/*
 * A class without members implements the HAL's empty connector interface.
 */
namespace ElneTia.Devices.Platform.CompuTrainer.Devices
{
    public class CompuTrainerConnector : ElneTia.Devices.HAL.CompuTrainer.Interfaces.ICompuTrainerConnector { }
}
