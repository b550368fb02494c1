/*
 * Resolves a workout into its family of variants: workouts that share one root name and differ
 * only by a signed numeric suffix such as "+2" or "-1". Execute loads the workout, splits its name
 * with GetNameOfRootWorkoutAndModifier, fetches prefix matches from SQLite and keeps only those
 * with an identical root, sorted by modifier from highest to lowest.
 * GetVariantsInPresentationOrder reorders that result for display and drops the requested workout.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Linq.Expressions;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Domain.Client.SQLite
{
	public class GetWorkoutVariantsByIdQuery : IGetWorkoutVariantsByIdQuery
	{
		private readonly IUnitOfWork _unitOfWork;
		private readonly IProfiler _profiler;
		/// <summary>
		/// The first group is greedy, so only the last suffix is split off: "Tempo +1 +2" gives
		/// root "Tempo +1" and modifier 2. The space and the sign are both required, so "Tempo 2"
		/// does not match and stays whole with modifier 0.
		/// </summary>
		private readonly Regex ExtractBaseNameRegex = new Regex(@"^(.+) ([+-]\d{1,5})$");

		public GetWorkoutVariantsByIdQuery(IUnitOfWork unitOfWork, IProfiler profiler)
		{
			_unitOfWork = unitOfWork ?? throw new ArgumentNullException(nameof(unitOfWork));
			_profiler = profiler;
		}

		public WorkoutVariant[] Execute(int workoutId)
		{
			using (_profiler.Step("GetWorkoutVariantsByIdQuery.Execute"))
			{
				var workout = _unitOfWork.Query<Workout>().FirstOrDefault(x => x.Id == workoutId);

				if (workout == null)
				{
					// An unknown id gives an empty array, not null.
					return new WorkoutVariant[0];
				}

				// Custom workouts are not variants.

				if (workout.IsCustom)
				{
					return new[]
					{
						new WorkoutVariant(workout, 0, workout.Name),
					};
				}

				// Item1 is blank only when the workout's own name is null or blank, because an
				// unmatched name comes back whole; such a workout is returned alone with modifier
				// 0.
				var nameOfRootWorkout = GetNameOfRootWorkoutAndModifier(workout).Item1;
				if (string.IsNullOrWhiteSpace(nameOfRootWorkout))
				{
					return new[]
					{
						new WorkoutVariant(workout, 0, workout.Name),
					};
				}

				// Execute query.

				// Get all the workouts that could possibly be variants.
				Workout[] candidates;
				using (_profiler.Step("Get workouts that might be variants (SQLite query)"))
				{
					// StartsWith also admits names like "Tempo Long" for root "Tempo", so this is
					// only a coarse filter that is refined in memory below.
					candidates = _unitOfWork.Query<Workout>().Where(x => x.MemberId == 1 && x.Name.StartsWith(nameOfRootWorkout)).ToArray();
				}

                using (_profiler.Step("Filter candidates in memory"))
                {

                    // Each candidate is parsed again and kept only on an exact root match, then
                    // ordered by modifier, e.g. +2, +1, 0, -1.
                    return candidates
                        .Select(candidate =>
                            {
                                var name = GetNameOfRootWorkoutAndModifier(candidate);

                                return new WorkoutVariant(candidate, name.Item2, name.Item1);
                            })
                        .Where(candidate => candidate.NameOfRootWorkout == nameOfRootWorkout)
                        .ToArray()
                        .OrderByDescending(x => x.Modifier)
                        .ToArray();
                }
			}
		}

		public Workout[] GetVariantsInPresentationOrder(int workoutId)
		{
			// Execute runs once here, before the lazy Where, so the three passes below reuse its
			// array.
			var variants = Execute(workoutId).Where(v => v.Entity.Id != workoutId);

			// Example: with modifiers -2, -1, 0, +1, +2 and +1 requested, the output order is 0,
			// +2, -1, -2. The base comes first, then the positives in increasing order, then the
			// negatives moving away from zero.
			var baseVariant = variants.Where(x => x.Modifier == 0);
			var positiveVariants = variants.Where(x => x.Modifier > 0).OrderBy(x => x.Modifier);
			var negativeVariants = variants.Where(x => x.Modifier < 0).OrderByDescending(x => x.Modifier);

			return
				baseVariant
					.Concat(positiveVariants)
					.Concat(negativeVariants)
					.Select(x => x.Entity)
					.ToArray();
		}

		/// <summary>
		/// Retrieves the root name (name of the base workout), and the modifier of the supplied workout.
		/// <para>
		/// Ex. (Input Workout.Name = 'Cadence Builder-FTP +3', Output: Tuple.Item1 = 'Cadence Bulder-FTP', Tuple.Item2 = 3
		/// Ex. (Input Workout.Name = 'Cadence Builder-FTP -3', Output: Tuple.Item1 = 'Cadence Bulder-FTP', Tuple.Item2 = -3
		/// Ex. (Input Workout.Name = 'Cadence Builder-FTP', Output: Tuple.Item1 = 'Cadence Bulder-FTP', Tuple.Item2 = 0
		/// </para>
		/// </summary>
		private Tuple<string, int> GetNameOfRootWorkoutAndModifier(Workout workout)
		{
			var name = workout.Name;

			if (name == null)
			{
				return new Tuple<string, int>(null, 0);
			}

			var matches = ExtractBaseNameRegex.Matches(name);
			if (matches.Count > 0)
			{
				var nameOfRootWorkout = matches[0].Groups[1].Value;
				if (int.TryParse(matches[0].Groups[2].Value, out var number))
					return new Tuple<string, int>(nameOfRootWorkout, number);
			}
			return new Tuple<string, int>(workout.Name, 0);
		}
	}
}
