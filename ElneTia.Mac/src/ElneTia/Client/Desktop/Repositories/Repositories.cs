/*
 * Holds the model caches that the screens read. The workout cache rebuilds WorkoutModels from the
 * local database on each filtered Get, or on a read while it is empty, then filters and sorts
 * them. The video group cache groups that result by publisher, and the team cache queries the
 * member's teams on every read. The ride cache keeps the ride on screen and raises change notices,
 * while the other caches return their own lists as Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Repositories
{
    public interface ISearchModelCache<T> { }
    public interface IFilteredModelCache<T, TFilter>
    {
        /// <summary>
        /// The models that pass the filter, in its order.
        /// </summary>
        IEnumerable<T> Get(TFilter filter);
    }
    public interface IIndexedModelCache<T, TKey> { }
    public interface IRideModelCache { }
    /// <summary>
    /// Keeps the ride on screen at hand for the views.
    /// </summary>
    public class RideModelCache : ReactiveUI.ReactiveObject, IRideModelCache
    {
        RideModel _current;

        public RideModel Current
        {
            get { return _current; }
            // The extension class is called explicitly; this has the same effect as
            // this.RaiseAndSetIfChanged.
            set { ReactiveUI.IReactiveObjectExtensions.RaiseAndSetIfChanged(this, ref _current, value); }
        }
    }
    public class MemberWorkoutModelCache : IModelCache<MemberWorkoutModel>
    {
        readonly List<MemberWorkoutModel> _data = new List<MemberWorkoutModel>();
        public IEnumerable<MemberWorkoutModel> Data => _data;
    }
    /// <summary>
    /// Serves two model types: its own list is the TeamMemberWorkoutModel data, and the member's
    /// teams come through the explicit IModelCache&lt;TeamModel&gt;.Data.
    /// </summary>
    public class TeamMemberWorkoutModelCache : IModelCache<TeamMemberWorkoutModel>, IModelCache<TeamModel>, ISearchModelCache<TeamModel>
    {
        readonly IAccessor _accessor;
        readonly List<TeamMemberWorkoutModel> _data = new List<TeamMemberWorkoutModel>();

        public TeamMemberWorkoutModelCache(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public IEnumerable<TeamMemberWorkoutModel> Data => _data;

        /// <summary>
        /// The current member's teams, read from the local database, by name.
        /// </summary>
        IEnumerable<TeamModel> IModelCache<TeamModel>.Data
        {
            get
            {
                var member = _accessor.Get<IMemberService>().CurrentMember;
                // With no signed-in member, the result is an empty array, not null.
                if (member == null)
                    return new TeamModel[0];
                var unitOfWork = _accessor.Get<IUnitOfWork>();
                // ToList loads every row before Where runs, so the member filter runs on the
                // loaded rows.
                var teamIds = unitOfWork.Query<TeamMember>().ToList().Where(x => x.MemberId == member.Id).Select(x => x.TeamId).ToList();
                // Recomputed on every read. Names sort without regard to case; for example,
                // "alpha" comes before "Bravo".
                return unitOfWork.Query<Team>().ToList()
                    .Where(x => teamIds.Contains(x.Id))
                    .Select(x => new TeamModel { Id = x.Id, Name = x.Name, Description = x.Description, IsPrivate = x.IsPrivate })
                    .OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
                    .ToArray();
            }
        }
    }
    /// <summary>
    /// The current member's workouts as the lists show them, read from the local database.
    /// </summary>
    public class WorkoutModelCache : IFilteredModelCache<WorkoutModel, WorkoutFilterModel>, IIndexedModelCache<WorkoutModel, int>, IModelCache<WorkoutModel>
    {
        readonly IAccessor _accessor;
        /// <summary>
        /// Each Load replaces this list rather than editing it, so a list handed out earlier
        /// through Data keeps its contents.
        /// </summary>
        List<WorkoutModel> _data = new List<WorkoutModel>();

        public WorkoutModelCache(IAccessor accessor)
        {
            _accessor = accessor;
        }

        /// <summary>
        /// Loaded on first use, so a plan's workouts are found before the workouts lists were ever shown.
        /// </summary>
        public IEnumerable<WorkoutModel> Data
        {
            get
            {
                // An empty list also stands for a member with no workouts, in which case every
                // read reloads.
                if (_data.Count == 0)
                    Load();
                return _data;
            }
        }

        public IEnumerable<WorkoutModel> Get(WorkoutFilterModel filter)
        {
            // Reloads on every call, so each result reflects the workouts and favorites stored at
            // that moment.
            Load();
            // ToArray fixes the result, so later reloads do not change it.
            return Sort(_data.Where(x => Matches(x, filter)), filter).ToArray();
        }

        void Load()
        {
            var member = _accessor.Get<IMemberService>().CurrentMember;
            // When signed out, the list is emptied instead of loaded.
            if (member == null)
            {
                _data = new List<WorkoutModel>();
                return;
            }
            var unitOfWork = _accessor.Get<IUnitOfWork>();
            // The ids of the member's favorite workouts, kept in a set so each workout is checked
            // in constant time.
            var favorites = new HashSet<int>(_accessor.Get<IWorkoutRepository>().GetFavorities(member).Select(x => x.Id));
            var teamIds = unitOfWork.Query<TeamMember>().ToList().Where(x => x.MemberId == member.Id).Select(x => x.TeamId).ToList();
            var teams = unitOfWork.Query<Team>().ToList().Where(x => teamIds.Contains(x.Id)).ToDictionary(x => x.Id, x => x.Name);
            // Maps each workout id to the names of the member's teams that share it; a workout
            // shared with two teams gets both names. Indexing an id that is not present gives an
            // empty sequence, so Teams is never null.
            var teamWorkouts = unitOfWork.Query<TeamWorkout>().ToList().Where(x => teams.ContainsKey(x.TeamId)).ToLookup(x => x.WorkoutId, x => teams[x.TeamId]);
            // Custom workouts are kept only when this member owns them; all other workouts are
            // kept. A stored zone with no matching option, such as "Sprint", stays as it is.
            _data = unitOfWork.Query<Workout>().ToList()
                .Where(x => !x.IsCustom || x.MemberId == member.Id)
                .Select(x => new WorkoutModel
                {
                    Id = x.Id,
                    Name = x.Name,
                    Duration = x.Duration,
                    // Zero means none prescribed (video and custom workouts may have none).
                    Tss = x.Tss > 0 ? x.Tss : (double?) null,
                    IntensityFactor = x.IntensityFactor > 0 ? x.IntensityFactor : (double?) null,
                    // Stored as the server names them ("SweetSpot"); shown as the filter options name them ("Sweet Spot").
                    Zones = string.IsNullOrEmpty(x.Zones) ? new List<string>() : x.Zones.Split(',').Select(z => WorkoutFilterModel.ZoneNames.FirstOrDefault(n => n.Replace(" ", "") == z) ?? z).ToList(),
                    HasInstructions = x.HasInstructions,
                    IsCustom = x.IsCustom,
                    VideoPublisherName = x.IsVideo ? x.VideoPublisher : null,
                    Teams = teamWorkouts[x.Id].ToList(),
                    IsFavorite = favorites.Contains(x.Id),
                    Created = x.Created
                })
                .ToList();
        }

        /// <summary>
        /// The name holds the search text; within a group of filter options any checked one matches,
        /// and every group with a checked option must match.
        /// </summary>
        static bool Matches(WorkoutModel workout, WorkoutFilterModel filter)
        {
            // A null, empty or whitespace term filters nothing; otherwise " tempo " is trimmed and
            // matches "Tempo Builder" regardless of case.
            var term = filter.Term?.Trim();
            if (!string.IsNullOrEmpty(term) && (workout.Name ?? string.Empty).IndexOf(term, StringComparison.OrdinalIgnoreCase) < 0)
                return false;
            // The workout's bucket must be checked. For example, 45 minutes gives 45/30 = 1, which
            // is "30-60 min", and 200 minutes gives 6, capped to 3, which is "90+ min".
            if (filter.Durations.Any() && !filter.Durations.Contains(WorkoutFilterModel.DurationOf(workout.Duration)))
                return false;
            // The zone group matches when the workout has any of the checked zones.
            if (filter.Zones.Any() && !workout.Zones.Intersect(filter.Zones).Any())
                return false;
            // IntensityOf returns null for a workout without an IF, and null matches none of the
            // option names; for example, an IF of 0.8 gives "Moderate".
            if (filter.Intensities.Any() && !filter.Intensities.Contains(WorkoutFilterModel.IntensityOf(workout.IntensityFactor)))
                return false;
            // The instructions option only narrows the list; when it is unchecked, every workout
            // passes.
            return !filter.HasInstructions || workout.HasInstructions;
        }

        static IEnumerable<WorkoutModel> Sort(IEnumerable<WorkoutModel> workouts, WorkoutFilterModel filter)
        {
            Func<WorkoutModel, object> key;
            // Any other key, including null, sorts by name.
            switch (filter.SortKey)
            {
                case "Updated": key = x => x.Created; break;
                case "Duration": key = x => x.Duration; break;
                // A missing TSS sorts as 0, among the lowest values.
                case "Tss": key = x => x.Tss ?? 0; break;
                case "IntensityFactor": key = x => x.IntensityFactor ?? 0; break;
                default: key = x => x.Name; break;
            }
            // Names compare by their characters, letter case aside.
            var comparer = Comparer<object>.Create((a, b) => a is string x ? StringComparer.OrdinalIgnoreCase.Compare(x, (string) b) : Comparer<object>.Default.Compare(a, b));
            // Descending reverses only the chosen key.
            var sorted = filter.SortAscending ? workouts.OrderBy(key, comparer) : workouts.OrderByDescending(key, comparer);
            // Workouts that tie on the key are ordered by name, ascending even when the main sort
            // is descending.
            return sorted.ThenBy(x => x.Name, StringComparer.OrdinalIgnoreCase);
        }
    }
    public class WorkoutRecordModelCache : IIndexedModelCache<WorkoutRecordModel, string>, ISearchModelCache<WorkoutRecordModel>, IModelCache<WorkoutRecordModel>
    {
        readonly List<WorkoutRecordModel> _data = new List<WorkoutRecordModel>();
        public IEnumerable<WorkoutRecordModel> Data => _data;
    }
    /// <summary>
    /// Derived on every read from the workout cache with an empty filter, so every loaded workout
    /// counts. For example, three workouts from one publisher make one group with a WorkoutCount of
    /// 3. Publisher names that differ only in letter case form separate groups.
    /// </summary>
    public class VideoGroupModelCache : ISearchModelCache<VideoGroupModel>, IModelCache<VideoGroupModel>
    {
        readonly IAccessor _accessor;

        public VideoGroupModelCache(IAccessor accessor)
        {
            _accessor = accessor;
        }

        /// <summary>
        /// The publishers of the member's video workouts, by name, with their workout counts.
        /// </summary>
        public IEnumerable<VideoGroupModel> Data => _accessor.Get<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>().Get(new WorkoutFilterModel())
            .Where(x => x.VideoPublisherName != null)
            .GroupBy(x => x.VideoPublisherName)
            .Select(x => new VideoGroupModel { Description = x.Key, WorkoutCount = x.Count() })
            .OrderBy(x => x.Description, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }
    public class TrainerSettingsModelCache : IModelCache<TrainerSettingsModel>
    {
        readonly List<TrainerSettingsModel> _data = new List<TrainerSettingsModel>();
        public IEnumerable<TrainerSettingsModel> Data => _data;
    }
}
