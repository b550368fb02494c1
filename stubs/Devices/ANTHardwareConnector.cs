// Stand-in for the ANT+ USB stick driver: the program's IANTHardwareConnector, compiled into the program.
// A stick is always plugged in (the user default AntStickGeneration=1 makes it an unsupported first-generation
// one); it hears a power meter and a speed/cadence sensor.
using System.Collections.Generic;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Devices.HAL;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Devices.Simulated;
using Foundation;

namespace ElneTia.Devices.Mac
{
    public class ANTHardwareConnector : IANTHardwareConnector
    {
        public SimulatedRadio Radio { get; } = new SimulatedRadio(
            (new SimulatedSensor("ant-11:4721", "Power Meter 4721", SensorType.PowerMeter, NetworkType.ANT, 72), 1),
            (new SimulatedSensor("ant-121:3310", "Speed/Cadence 3310", SensorType.SpeedCadence, NetworkType.ANT, 55), 1));

        public NetworkType NetworkType => NetworkType.ANT;

        public bool IsUsbOneStick { get; set; } = NSUserDefaults.StandardUserDefaults.StringForKey("AntStickGeneration") == "1";

        public bool IsAvailable => !IsUsbOneStick;

        public IEnumerable<IHardwareDevice> Search() => IsAvailable ? Radio.Search() : new IHardwareDevice[0];
    }
}
