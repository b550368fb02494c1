// Stand-in for the Bluetooth radio: the program's IBluetoothHardwareConnector, compiled into the program.
// The radio is on; it hears a heart-rate strap at once and a smart trainer from the third sweep on.
using System.Collections.Generic;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Devices.HAL;
using ElneTia.Devices.HAL.Bluetooth.Interfaces;
using ElneTia.Devices.Simulated;

namespace ElneTia.Devices.iOS.Bluetooth
{
    public class BluetoothHardwareConnector : IBluetoothHardwareConnector
    {
        public SimulatedRadio Radio { get; } = new SimulatedRadio(
            (new SimulatedSensor("ble-c4:1502", "Smart Trainer 1502", SensorType.ElectronicTrainer, NetworkType.BluetoothLE, 90), 3),
            (new SimulatedSensor("ble-d8:0917", "Heart Rate 0917", SensorType.HeartRateMonitor, NetworkType.BluetoothLE, 80), 1));

        public NetworkType NetworkType => NetworkType.BluetoothLE;

        public bool IsAvailable => true;

        public IEnumerable<IHardwareDevice> Search() => Radio.Search();
    }
}
