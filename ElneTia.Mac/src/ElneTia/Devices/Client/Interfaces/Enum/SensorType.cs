/*
 * Lists the six sensor kinds that the update filters rank by priority.
 */
namespace ElneTia.Devices.Client.Interfaces.Enum
{
    public enum SensorType
    {
        ElectronicTrainer,
        PowerMeter,
        HeartRateMonitor,
        SpeedSensor,
        CadenceSensor,
        SpeedCadence
    }
}
