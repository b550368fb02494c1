using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    public class WorkoutEncryptionService : IWorkoutEncryptionService
    {
        public void EncryptAllFiles()
        {
            throw new NotImplementedException();
        }
    }
}
