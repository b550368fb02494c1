using System;
using ElneTia.Interfaces;

namespace ElneTia.Client
{
    /// <summary>
    /// Setup that needs the whole container in place: the services that only listen are created
    /// now, so they follow events from the start.
    /// </summary>
    public static class AfterIoCRegistrations
    {
        public static void DoAfterRegistrationsSetup(IAccessor accessor)
        {
            if (accessor == null) throw new ArgumentNullException(nameof(accessor));

            foreach (var listener in accessor.GetAll<Interfaces.IRideServiceListener>())
            {
                TrackingLastFileLogger.Log($"Listening: {listener.GetType().Name}", nameof(AfterIoCRegistrations));
            }
        }
    }
}
