namespace ElneTia.Devices.Client.Interfaces
{
    public interface IPowerMatchHelper
    {
        /// <summary>
        /// The load to send a trainer for a power target, after its power match setting.
        /// </summary>
        int TargetFor(Device trainer, int watts);
    }
}
