// Stand-in for the serial trainer's native connector: the program's INativeCompuTrainerConnector, compiled into the program.
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;

namespace ElneTia.Devices.Mac.CompuTrainer
{
    public class NativeCompuTrainerConnector : INativeCompuTrainerConnector
    {
    }
}
