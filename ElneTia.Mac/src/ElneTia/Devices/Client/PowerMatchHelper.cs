using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// A custom power match adds the member's offset to the target sent to the trainer.
    /// </summary>
    public class PowerMatchHelper : IPowerMatchHelper
    {
        public int TargetFor(Device trainer, int watts) =>
            trainer.Settings?.PowerMatch == PowerMatch.Custom ? watts + trainer.Settings.PowerMatchOffset : watts;
    }
}
