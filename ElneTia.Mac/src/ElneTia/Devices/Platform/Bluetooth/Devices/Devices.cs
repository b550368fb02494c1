/*
 * Declares fourteen factory classes for Bluetooth devices. Each implements IBluetoothDeviceFactory
 * and adds no members, so the factories differ only by their type.
 */
using ElneTia.Devices.Platform.Bluetooth;

namespace ElneTia.Devices.Platform.Bluetooth.Devices
{
    public class HeartRateFactory : IBluetoothDeviceFactory { }
    public class SpeedCadenceFactory : IBluetoothDeviceFactory { }
    public class CyclingPowerFactory : IBluetoothDeviceFactory { }
    public class InrideFactory : IBluetoothDeviceFactory { }
    public class InRideTwoFactory : IBluetoothDeviceFactory { }
    public class KineticSmartControlFactory : IBluetoothDeviceFactory { }
    public class TacxFactory : IBluetoothDeviceFactory { }
    public class KickrFactory : IBluetoothDeviceFactory { }
    public class OneUpUsaFactory : IBluetoothDeviceFactory { }
    public class PowerBeamProFactory : IBluetoothDeviceFactory { }
    public class FtmsFactory : IBluetoothDeviceFactory { }
    public class EliteFactory : IBluetoothDeviceFactory { }
    public class EmotionFactory : IBluetoothDeviceFactory { }
    public class WattBikeFactory : IBluetoothDeviceFactory { }
}
