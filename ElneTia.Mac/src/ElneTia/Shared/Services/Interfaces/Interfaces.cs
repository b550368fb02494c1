/*
 * Declares five interfaces without members; implementing them adds no obligations.
 */
namespace ElneTia.Shared.Services.Interfaces
{
    public interface ICourseData { }
    public interface ICourseIntervalData { }
    public interface IIntervalData { }
    public interface IExtendInterval { }
    public interface IWorkoutData { }
}
