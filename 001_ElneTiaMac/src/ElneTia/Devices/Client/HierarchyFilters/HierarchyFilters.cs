using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client.HierarchyFilters
{
    public class CadenceUpdateFilter : ICadenceUpdateFilter { }
    public class HeartRateUpdateFilter : IHeartRateUpdateFilter { }
    public class SpeedUpdateFilter : ISpeedUpdateFilter { }
    public class PowerUpdateFilter : IPowerUpdateFilter { }
}
