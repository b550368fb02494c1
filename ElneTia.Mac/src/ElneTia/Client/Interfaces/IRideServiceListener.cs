/*
 * Declares one call, Initialize, which hands the listener the ride service.
 */
namespace ElneTia.Client.Interfaces
{
    public interface IRideServiceListener
    {
        void Initialize(IRideService rideService);
    }
}
