/*
 * Declares an empty connector interface that has no members.
 */
namespace ElneTia.Devices.HAL.CompuTrainer.Interfaces
{
    public interface ICompuTrainerConnector { }
}
