/*
 * Brings the local database in line with the server in a fixed order: profile, workout tags,
 * workouts and their links, favourites, teams and their links, plan data, calendar, then ride
 * records. Tags come before workouts, and workouts before the links and favourites that refer to
 * them. Pending rides are uploaded before ride records are fetched. A semaphore lets only one run
 * proceed at a time, each stage reports a progress message, and Synchronized fires when a run
 * ends, whether it succeeded or threw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using ElneTia.Adapter;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Model;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Reads every live item of each kind and makes the local tables match: items are created or
    /// updated by id, and local rows the server no longer has are deleted. Each kind is committed
    /// on its own, so a failed step keeps the kinds before it.
    /// </summary>
    public class SynchronizationService : ISynchronizationService
    {
        private readonly IAccessor _accessor;
        /// <summary>
        /// Holds a single slot, so a second caller waits until the running sync releases it.
        /// </summary>
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Fires after every run, including failed ones.
        /// </summary>
        private readonly Subject<Unit> _synchronized = new Subject<Unit>();

        public SynchronizationService(IAccessor accessor)
        {
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        /// <summary>
        /// Progress is optional; with null, the messages are skipped.
        /// </summary>
        public async Task SynchronizeAsync(IObserver<string> progress = null)
        {
            // Waiting here rather than failing means concurrent calls run one after another.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                var context = _accessor.Get<ApiClientContext>();

                progress?.OnNext("Synchronizing your profile...");
                var memberAdapter = _accessor.Get<ISyncAdapter<Member, Model.V2.MemberModel>>();
                // The profile is a single model, not a list, so it is wrapped in a one-element
                // array below.
                var member = await context.GetAsync<Model.V2.MemberModel>(memberAdapter.Resource).ConfigureAwait(false);
                // With pruning on, this also deletes any local member whose id differs from the
                // fetched profile.
                Merge<Member, int, Model.V2.MemberModel>(new[] { member }, memberAdapter.Update);
                // The cache is reloaded from the committed row so it matches the database after
                // the merge.
                _accessor.Get<MemberModelCache>().Load(_accessor.Get<IMemberService>().CurrentMember);

                progress?.OnNext("Synchronizing workouts...");
                // Tags are stored before workouts so the workout tag links built next point at
                // existing tags.
                await SyncAsync<WorkoutTag, int, WorkoutTagModel>(context).ConfigureAwait(false);
                // The fetched workout models are kept because the three link tables below are
                // rebuilt from them.
                var workouts = await SyncAsync<Workout, int, Model.V2.WorkoutModel>(context).ConfigureAwait(false);
                // Each tag entry of each workout becomes one link row; ReplaceLinks supplies the
                // id.
                ReplaceLinks(workouts.SelectMany(w => w.Tags.Select(t => (Action<WorkoutWorkoutTag, int>) ((x, id) =>
                {
                    x.Id = id;
                    x.WorkoutId = w.Id;
                    x.WorkoutTagId = t.TagId;
                    x.SortOrder = t.SortOrder;
                }))));
                // Intervals carry no server id either, so they are rebuilt wholesale like the tag
                // links.
                ReplaceLinks(workouts.SelectMany(w => w.Intervals.Select(i => (Action<WorkoutInterval, int>) ((x, id) =>
                {
                    x.Id = id;
                    x.WorkoutId = w.Id;
                    x.Name = i.Name;
                    x.Start = i.Start;
                    x.End = i.End;
                    x.StartTarget = i.StartTarget;
                    x.EndTarget = i.EndTarget;
                    x.Zone = i.Zone;
                }))));
                // Workout texts are rebuilt the same way, one row per text of each workout.
                ReplaceLinks(workouts.SelectMany(w => w.Texts.Select(t => (Action<WorkoutText, int>) ((x, id) =>
                {
                    x.Id = id;
                    x.WorkoutId = w.Id;
                    x.Start = t.Start;
                    x.Duration = t.Duration;
                    x.Text = t.Text;
                }))));
                // Favourites do carry server ids, so they are merged by id rather than replaced.
                var favorites = await _accessor.Get<WorkoutFavorites>().GetAsync().ConfigureAwait(false);
                Merge<MemberWorkout, int, WorkoutFavoriteModel>(favorites.Items, (x, m) =>
                {
                    x.Id = m.Id;
                    x.MemberId = m.MemberId;
                    x.WorkoutId = m.WorkoutId;
                    x.IsFavorite = m.IsFavorite;
                });

                progress?.OnNext("Synchronizing teams...");
                // The team list is kept because the two link tables after the merge are built from
                // it.
                var teams = (await _accessor.Get<Teams>().GetAsync().ConfigureAwait(false)).Items;
                Merge<Team, int, TeamModel>(teams, (x, m) =>
                {
                    x.Id = m.Id;
                    x.Name = m.Name;
                    x.Description = m.Description;
                    x.IsPrivate = m.IsPrivate;
                });
                // One row per workout id listed on each team.
                ReplaceLinks(teams.SelectMany(t => t.WorkoutIds.Select(workoutId => (Action<TeamWorkout, int>) ((x, id) =>
                {
                    x.Id = id;
                    x.TeamId = t.Id;
                    x.WorkoutId = workoutId;
                }))));
                // Only teams with IsMember set produce a membership row, using the member id from
                // the profile fetched above.
                ReplaceLinks(teams.Where(t => t.IsMember).Select(t => (Action<TeamMember, int>) ((x, id) =>
                {
                    x.Id = id;
                    x.TeamId = t.Id;
                    x.MemberId = member.Id;
                })));

                progress?.OnNext("Synchronizing plans...");
                // Each plan attribute comes from the category's attribute map through Attribute,
                // which gives 0 when the name is absent.
                Merge<PlanCategory, int, PlanCategoryModel>((await context.GetItemsAsync<PlanCategoryModel>("plan-categories").ConfigureAwait(false)).Items, (x, m) =>
                {
                    x.Id = m.Id;
                    x.Name = m.Name;
                    x.Phase = m.Phase;
                    x.Specialty = m.Specialty;
                    x.ForRidersWho = m.ForRidersWho;
                    x.Description = m.Description;
                    x.Endurance = Attribute(m, "endurance");
                    x.Tempo = Attribute(m, "tempo");
                    x.Threshold = Attribute(m, "threshold");
                    x.Vo2Max = Attribute(m, "vo2max");
                    x.Anaerobic = Attribute(m, "anaerobic");
                    x.SortOrder = m.SortOrder;
                });
                // Plans are stored after their categories, and plan weeks and workouts after
                // plans.
                Merge<Plan, int, PlanModel>((await context.GetItemsAsync<PlanModel>("plans").ConfigureAwait(false)).Items, (x, m) =>
                {
                    x.Id = m.Id;
                    x.CategoryId = m.CategoryId;
                    x.Name = m.Name;
                    x.Volume = m.Volume;
                    x.Description = m.Description;
                    x.Weeks = m.Weeks;
                    x.TssPerWeek = m.TssPerWeek;
                    x.HoursPerWeek = m.HoursPerWeek;
                    x.RidesPerWeek = m.RidesPerWeek;
                });
                // Plan weeks are merged by their own server ids.
                Merge<PlanWeek, int, PlanWeekModel>((await context.GetItemsAsync<PlanWeekModel>("plan-weeks").ConfigureAwait(false)).Items, (x, m) =>
                {
                    x.Id = m.Id;
                    x.PlanId = m.PlanId;
                    x.Week = m.Week;
                    x.Tips = m.Tips;
                    x.Tss = m.Tss;
                    x.Hours = m.Hours;
                    x.Rides = m.Rides;
                });
                // Plan workouts refer to workouts stored earlier in this run.
                Merge<PlanWorkout, int, PlanWorkoutModel>((await context.GetItemsAsync<PlanWorkoutModel>("plan-workouts").ConfigureAwait(false)).Items, (x, m) =>
                {
                    x.Id = m.Id;
                    x.PlanId = m.PlanId;
                    x.Week = m.Week;
                    x.DayOfWeek = m.DayOfWeek;
                    x.WorkoutId = m.WorkoutId;
                    x.Tss = m.Tss;
                    x.IntensityFactor = m.IntensityFactor;
                });

                progress?.OnNext("Synchronizing your calendar...");
                // Calendar entries use V1 models and go through the same generic sync as workouts.
                await SyncAsync<PlannedActivity, int, Model.V1.PlannedActivityModel>(context).ConfigureAwait(false);
                await SyncAsync<Annotation, int, Model.V1.AnnotationModel>(context).ConfigureAwait(false);
                // ToList takes a snapshot before uploads start. An exception from any upload ends
                // the run, so the later uploads and the ride fetch are skipped.
                foreach (var record in _accessor.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Where(x => x.SynchronizationState == ElneTia.Interfaces.Enum.SynchronizationState.Pending))
                {
                    await _accessor.Get<IWorkoutRecordService>().UploadAsync(record).ConfigureAwait(false);
                }
                // Rides recorded here and not uploaded yet exist only locally, so no ride is pruned.
                await SyncAsync<WorkoutRecord, string, Model.V3.WorkoutRecordModel>(context, false).ConfigureAwait(false);
            }
            finally
            {
                // The gate is released before the notification, so a subscriber that starts
                // another sync at once can take it.
                _gate.Release();
                _synchronized.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Subscribers get no payload, only the fact that a run finished.
        /// </summary>
        public IObservable<Unit> Synchronized => _synchronized;

        /// <summary>
        /// Fetches every item of the adapter's resource, merges them, and returns the models so
        /// callers can build links from them.
        /// </summary>
        private async Task<List<TModel>> SyncAsync<TEntity, TKey, TModel>(ApiClientContext context, bool prune = true)
            where TEntity : class, IEntity<TKey>
            where TModel : SyncModel<TKey>
        {
            var adapter = _accessor.Get<ISyncAdapter<TEntity, TModel>>();
            var items = (await context.GetItemsAsync<TModel>(adapter.Resource).ConfigureAwait(false)).Items;
            Merge<TEntity, TKey, TModel>(items, adapter.Update, prune);
            return items;
        }

        /// <summary>
        /// A null attribute map and a missing name both give 0.
        /// </summary>
        private static int Attribute(PlanCategoryModel model, string name) =>
            model.Attributes != null && model.Attributes.TryGetValue(name, out var value) ? value : 0;

        /// <summary>
        /// Matches models to local rows by Id, updating those found and creating the rest. When
        /// prune is set, it deletes local rows absent from the models. One commit per call is what
        /// makes each kind persist on its own.
        /// </summary>
        private void Merge<TEntity, TKey, TModel>(IEnumerable<TModel> models, Action<TEntity, TModel> update, bool prune = true)
            where TEntity : class, IEntity<TKey>
            where TModel : SyncModel<TKey>
        {
            // Loads the whole local table once, keyed by id, so each model is a dictionary lookup.
            var local = _accessor.Get<ICanQueryByLinq<TEntity>>().Query().ToList().ToDictionary(x => x.Id);
            // Records every id the server sent, even ones just created, so pruning spares them.
            var seen = new HashSet<TKey>();
            foreach (var model in models)
            {
                seen.Add(model.Id);
                if (local.TryGetValue(model.Id, out var entity))
                {
                    // The same update delegate fills both existing and new rows, keeping the two
                    // paths consistent.
                    update(entity, model);
                    _accessor.Get<ICanSave<TEntity>>().Save(entity);
                }
                else
                {
                    _accessor.Get<ICanCreate<TEntity>>().Create(x => update(x, model), null);
                }
            }
            // With local rows 1, 2 and 3 and models for 2 and 4, row 2 is updated, row 4 created,
            // and rows 1 and 3 deleted.
            if (prune)
            {
                foreach (var entity in local.Values.Where(x => !seen.Contains(x.Id)))
                {
                    _accessor.Get<ICanDelete<TEntity>>().Delete(entity);
                }
            }
            // Runs even when no model arrived, in which case pruning may have deleted the whole
            // table.
            _accessor.Get<IUnitOfWork>().Commit();
        }

        /// <summary>
        /// Links carry no id of the server's: the old rows go and the new ones are numbered after
        /// the highest old id, so the two never collide within the commit.
        /// </summary>
        private void ReplaceLinks<TEntity>(IEnumerable<Action<TEntity, int>> links)
            where TEntity : class, IEntity<int>
        {
            // Materialised first so the maximum id is read before anything is deleted.
            var existing = _accessor.Get<ICanQueryByLinq<TEntity>>().Query().ToList();
            // With old ids 3, 7 and 12, new links start at 13; an empty table starts at 1.
            var nextId = existing.Count == 0 ? 1 : existing.Max(x => x.Id) + 1;
            // Every existing link is deleted, not only those of the items just fetched.
            foreach (var entity in existing)
            {
                _accessor.Get<ICanDelete<TEntity>>().Delete(entity);
            }
            foreach (var link in links)
            {
                // Copying into a fresh local inside the loop gives each create callback its own
                // id; 13, 14, 15 and so on in link order.
                var id = nextId++;
                _accessor.Get<ICanCreate<TEntity>>().Create(x => link(x, id), null);
            }
            // Deletes and creates are committed together.
            _accessor.Get<IUnitOfWork>().Commit();
        }
    }
}
