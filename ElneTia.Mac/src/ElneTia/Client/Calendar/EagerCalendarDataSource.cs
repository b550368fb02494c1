/*
 * Builds the calendar in two passes. GetItems first gathers dated entries from the repositories
 * and the cached workout list. It then walks day by day from the earliest to the latest date,
 * emitting each day's entries or a blank filler. Entry truncates every date to midnight so the
 * entries match that walk. Each call queries everything again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Calendar
{
    /// <summary>
    /// Reads the signed-in member's whole calendar from the local database at once: every day from two
    /// weeks before today (or the first item) to four weeks after (or the last item), each with its
    /// scheduled workouts, rides, annotations and planned activities in that order, or one empty entry.
    /// </summary>
    public class EagerCalendarDataSource : ICalendarDataSource
    {
        readonly IMemberService _memberService;
        readonly ICanQueryByLinq<PlannedActivity> _plannedActivities;
        readonly ICanQueryByLinq<Annotation> _annotations;
        readonly ICanQueryByLinq<WorkoutRecord> _workoutRecords;
        /// <summary>
        /// Only workouts this cache returns for an empty filter appear on the calendar or lend
        /// prescribed values to rides.
        /// </summary>
        readonly IFilteredModelCache<WorkoutModel, WorkoutFilterModel> _workouts;
        readonly ICanQueryByLinq<MemberWorkout> _memberWorkouts;
        readonly IWorkoutRecordModelService _workoutRecordModelService;
        readonly ICanQueryByLinq<WorkoutInterval> _intervals;

        public EagerCalendarDataSource(IMemberService memberService, ICanQueryByLinq<PlannedActivity> plannedActivities,
            ICanQueryByLinq<Annotation> annotations, ICanQueryByLinq<WorkoutRecord> workoutRecords,
            IFilteredModelCache<WorkoutModel, WorkoutFilterModel> workouts, ICanQueryByLinq<MemberWorkout> memberWorkouts, IWorkoutRecordModelService workoutRecordModelService,
            ICanQueryByLinq<WorkoutInterval> intervals)
        {
            _intervals = intervals;
            _memberService = memberService;
            _plannedActivities = plannedActivities;
            _annotations = annotations;
            _workoutRecords = workoutRecords;
            _workouts = workouts;
            _memberWorkouts = memberWorkouts;
            _workoutRecordModelService = workoutRecordModelService;
        }

        public IReadOnlyList<CalendarItem> GetItems()
        {
            var member = _memberService.CurrentMember;
            // With no signed-in member the result is empty, not a span of blank days.
            if (member == null)
                return new CalendarItem[0];

            var entries = new List<CalendarItem>();
            // Loaded once and used twice: for scheduled workouts first and for other planned
            // activities last.
            var activities = _plannedActivities.Query().Where(x => x.MemberId == member.Id).ToList();
            // The workouts as the lists show them, with their zones and favourites.
            var workouts = _workouts.Get(new WorkoutFilterModel()).ToDictionary(x => x.Id);
            var favorites = _memberWorkouts.Query().Where(x => x.MemberId == member.Id && x.IsFavorite).ToList().Select(x => x.WorkoutId).ToList();
            // Every workout's intervals are loaded and grouped by workout id. A lookup yields an
            // empty sequence for an id with no intervals, so the prescribed kJ is then 0.
            var intervals = _intervals.Query().ToList().ToLookup(x => x.WorkoutId);

            // A planned activity whose workout id is missing from the cache is dropped. It becomes
            // neither a workout entry nor, since it has a workout id, a planned-activity entry.
            foreach (var activity in activities.Where(x => x.WorkoutId != null && workouts.ContainsKey(x.WorkoutId.Value)))
                entries.Add(Entry(activity.Date, workouts[activity.WorkoutId.Value]));

            // Only ride times are converted to local time; planned activities and annotations keep
            // their stored dates. A ride at 23:30 UTC seen at UTC+2 lands on the next day.
            // ToLocalTime treats an Unspecified-kind value as UTC.
            foreach (var record in _workoutRecords.Query().Where(x => x.MemberId == member.Id).ToList())
            {
                // A ride of a workout the member has gets that workout's targets, markers and picture.
                var workout = record.WorkoutId != null && workouts.TryGetValue(record.WorkoutId.Value, out var w) ? w : null;
                // NormalizedPower rounds halves to even, so 212.5 becomes 212. PrescribedKj sums
                // the rounded target watts of every second from Start to End − 1 and divides by
                // 1000. An interval over seconds 0 to 60 at a target of 0.5 with an FTP of 250
                // gives 125 W × 60 = 7.5 kJ. An End before Start makes Enumerable.Range throw.
                entries.Add(Entry(record.Started.ToLocalTime(), new WorkoutRecordModel
                {
                    Id = record.Id,
                    Name = record.Name,
                    DateTime = record.Started.ToLocalTime(),
                    Duration = record.Duration,
                    Tss = record.Tss,
                    Ftp = record.Ftp,
                    IsOutside = record.IsOutside,
                    WorkoutId = record.WorkoutId,
                    IsFavorite = record.WorkoutId != null && favorites.Contains(record.WorkoutId.Value),
                    Notes = record.Notes,
                    NormalizedPower = (int) Math.Round(record.NormalizedPower),
                    IntensityFactor = record.IntensityFactor,
                    Kj = record.Kilojoules,
                    Distance = record.Distance,
                    AverageSpeed = record.AverageSpeed,
                    PrescribedTss = workout?.Tss,
                    PrescribedIntensityFactor = workout?.IntensityFactor,
                    PrescribedKj = workout == null ? (double?) null : PrescribedKj(intervals[workout.Id], record.Ftp),
                    Teams = workout?.Teams,
                    IsCustom = workout?.IsCustom ?? false,
                    IsVideo = workout?.VideoPublisherName != null,
                    Image = workout?.Image,
                    PowerSource = record.PowerSource,
                    Service = _workoutRecordModelService
                }));
            }

            // An annotation shows on every day it spans.
            foreach (var annotation in _annotations.Query().Where(x => x.MemberId == member.Id).ToList())
            {
                // The span is inclusive by date: 18:00 on day 1 to 09:00 on day 3 gives three
                // entries. An end before the start gives none.
                for (var day = annotation.StartDate.Date; day <= annotation.EndDate.Date; day = day.AddDays(1))
                    entries.Add(Entry(day, annotation));
            }

            foreach (var activity in activities.Where(x => x.WorkoutId == null))
            {
                // TSS is rounded to an integer here, for example 55.5 becomes 56, while Distance
                // and Duration pass through as stored.
                entries.Add(Entry(activity.Date, new CalendarPlannedActivityData
                {
                    Id = activity.Id,
                    Name = activity.Name,
                    Type = activity.ActivityType,
                    Date = activity.Date,
                    Distance = activity.Distance,
                    Duration = activity.Duration,
                    Tss = activity.Tss.HasValue ? (int) Math.Round(activity.Tss.Value) : (int?) null,
                    RacePriority = activity.RacePriority,
                    IsComplete = activity.Completed,
                    Notes = activity.Notes
                }));
            }

            var today = DateTime.Today;
            // The range always covers at least today − 14 through today + 28. With no entries that
            // is 43 days; an entry 30 days ago moves the start back to it.
            var first = entries.Select(x => x.Date).Concat(new[] { today.AddDays(-14) }).Min();
            var last = entries.Select(x => x.Date).Concat(new[] { today.AddDays(28) }).Max();
            // ToLookup keeps insertion order within each day, so a day lists workouts, rides,
            // annotations, then planned activities.
            var byDay = entries.ToLookup(x => x.Date);
            var items = new List<CalendarItem>();
            for (var day = first; day <= last; day = day.AddDays(1))
            {
                // This match works only because Entry truncated dates and first is itself a
                // midnight. Keys with a time of day would never equal day and would be lost.
                if (byDay.Contains(day))
                    items.AddRange(byDay[day]);
                else
                    items.Add(new CalendarItem { Date = day });
            }
            return items;
        }

        /// <summary>
        /// The work the workout's targets ask at this FTP: the target watts of each second of its intervals, in kJ.
        /// </summary>
        static double PrescribedKj(IEnumerable<WorkoutInterval> intervals, int ftp) => intervals
            .Sum(x => Enumerable.Range(x.Start, x.End - x.Start).Sum(second => Math.Round(x.TargetAt(second) * ftp))) / 1000;

        /// <summary>
        /// Truncating to midnight is what lets GetItems group entries by day; a ride at 07:45 local
        /// time lands on its own date.
        /// </summary>
        static CalendarItem Entry(DateTime date, object content) => new CalendarItem { Date = date.Date, Content = content };
    }
}
