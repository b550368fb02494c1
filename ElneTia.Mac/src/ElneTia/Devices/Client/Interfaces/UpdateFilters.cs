/*
 * Gives each reading its own filter interface: cadence, heart rate and power pick ints, and speed
 * picks doubles.
 */
namespace ElneTia.Devices.Client.Interfaces
{
    public interface ICadenceUpdateFilter : IUpdateFilter<int> { }
    public interface IHeartRateUpdateFilter : IUpdateFilter<int> { }
    public interface ISpeedUpdateFilter : IUpdateFilter<double> { }
    public interface IPowerUpdateFilter : IUpdateFilter<int> { }
}
