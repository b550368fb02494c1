/*
 * Names the calibration kinds; SpindownCalibrationHandler reports Spindown as its Kind.
 */
namespace ElneTia.Devices.Client.Interfaces.Enum
{
    public enum CalibrationKind
    {
        Spindown,
        ZeroOffset
    }
}
