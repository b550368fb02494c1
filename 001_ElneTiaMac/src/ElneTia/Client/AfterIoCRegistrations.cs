using System;

namespace ElneTia.Client
{
    /// <summary>
    /// Setup that needs the whole container in place.
    /// </summary>
    public static class AfterIoCRegistrations
    {
        public static void DoAfterRegistrationsSetup(IAccessor accessor)
        {
            throw new NotImplementedException();
        }
    }
}
