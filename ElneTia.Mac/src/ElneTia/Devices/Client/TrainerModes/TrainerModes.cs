/*
 * Implements the empty trainer mode factory interface without adding members.
 */
namespace ElneTia.Devices.Client.TrainerModes
{
    public class TrainerModeFactory : ElneTia.Devices.Client.Interfaces.Devices.ITrainerModeFactory { }
}
