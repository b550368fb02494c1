/*
 * Creates an IWorkoutRecorder for the given ride record.
 */
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutRecorderFactory
    {
        IWorkoutRecorder Create(WorkoutRecord record);
    }
}
