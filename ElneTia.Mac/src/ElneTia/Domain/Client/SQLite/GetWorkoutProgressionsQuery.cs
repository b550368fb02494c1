/*
 * Answers whether a workout has progressions by checking its workout-tag link rows through the
 * unit of work's query source.
 */
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Domain.Client.SQLite
{
    public class GetWorkoutProgressionsQuery : IGetWorkoutProgressionsQuery
    {
        readonly IUnitOfWork _unitOfWork;
        readonly IWorkoutRepository _workoutRepository;

        public GetWorkoutProgressionsQuery(IUnitOfWork unitOfWork, IWorkoutRepository workoutRepository)
        {
            _unitOfWork = unitOfWork;
            _workoutRepository = workoutRepository;
        }

        public bool WorkoutHasProgressions(int workoutId)
        {
            // A workout counts as having progressions when at least one WorkoutWorkoutTag row for
            // it has a non-null SortOrder; tag links without a SortOrder, or no rows at all, give
            // false.
            return _unitOfWork.Query<WorkoutWorkoutTag>().Any(ww => ww.SortOrder != null && ww.WorkoutId == workoutId);
        }

        public class WorkoutProgression
        {
            public Workout Workout { get; set; }
            public int WorkoutTagId { get; set; }
            public int? SortOrder { get; set; }
        }
    }
}
