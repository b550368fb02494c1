using System;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Recovers the record of a ride the app did not finish saving.
    /// </summary>
    public class WorkoutRecordRecoveryService
    {
        public void Initialize()
        {
            throw new NotImplementedException();
        }
    }
}
