// Stand-in for the serial trainer's native connector: the program's INativeCompuTrainerConnector, compiled into the program.
// A serial trainer answers on the port only when the user default SerialTrainerAttached is set.
using System.Collections.Generic;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Devices.HAL;
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;
using ElneTia.Devices.Simulated;
using Foundation;

namespace ElneTia.Devices.Mac.CompuTrainer
{
    public class NativeCompuTrainerConnector : INativeCompuTrainerConnector
    {
        public SimulatedRadio Radio { get; } = new SimulatedRadio(
            (new SimulatedSensor("serial-1", "Serial Trainer", SensorType.ElectronicTrainer, NetworkType.ANT, 100, true), 1));

        public NetworkType NetworkType => NetworkType.ANT;

        public bool IsAvailable => NSUserDefaults.StandardUserDefaults.BoolForKey("SerialTrainerAttached");

        public IEnumerable<IHardwareDevice> Search() => IsAvailable ? Radio.Search() : new IHardwareDevice[0];
    }
}
