/*
 * Declares IntervalData, WorkoutData and WorkoutDataBundle as empty classes without members.
 */
namespace ElneTia.Shared.Services.Domain
{
    public class IntervalData { }
    public class WorkoutData { }
    public class WorkoutDataBundle { }
}
