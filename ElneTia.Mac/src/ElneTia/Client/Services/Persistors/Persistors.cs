/*
 * Gives each record type its own IFilePersistor class with no members of its own, so each type has
 * a distinct concrete class.
 */
using ElneTia.Client.Reporting;
using ElneTia.FilePersistor;
using ElneTia.Shared.Services.Interfaces;

namespace ElneTia.Client.Services.Persistors
{
    public class CourseDataPersistor : IFilePersistor<ICourseData> { }
    public class CourseIntervalDataPersistor : IFilePersistor<ICourseIntervalData> { }
    public class IntervalDataPersistor : IFilePersistor<IIntervalData> { }
    public class ExtendIntervalPersistor : IFilePersistor<IExtendInterval> { }
    public class WorkoutDataPersistor : IFilePersistor<IWorkoutData> { }
    public class LogLinePersistor : IFilePersistor<LogLine> { }
}
