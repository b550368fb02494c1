/*
 * SaveAsync calls the favourites API to match the workout's IsFavorite value, then creates or
 * updates the local MemberWorkout row, commits the unit of work and publishes the workout on
 * Saved.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Sends the favourite to the server first, then keeps the member's MemberWorkout row in step.
    /// </summary>
    public class MemberMemberWorkoutModelService : IMemberWorkoutModelService
    {
        readonly IAccessor _accessor;
        /// <summary>
        /// Emits only after the commit; if the server call throws, OnNext is never reached and
        /// subscribers see no save.
        /// </summary>
        readonly Subject<WorkoutModel> _saved = new Subject<WorkoutModel>();

        public MemberMemberWorkoutModelService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public IObservable<WorkoutModel> Saved => _saved;

        public async Task SaveAsync(WorkoutModel workout)
        {
            var member = _accessor.Get<IMemberService>().CurrentMember;
            var favorites = _accessor.Get<WorkoutFavorites>();
            // Loads all MemberWorkout rows and filters them in memory for this member and workout;
            // null when no row exists yet.
            var local = _accessor.Get<ICanQueryByLinq<MemberWorkout>>().Query().ToList()
                .FirstOrDefault(x => x.MemberId == member.Id && x.WorkoutId == workout.Id);
            if (workout.IsFavorite)
            {
                var favorite = await favorites.AddAsync(workout.Id);
                if (local == null)
                {
                    // The new row takes its Id, MemberId and WorkoutId from the server's
                    // favourite, so the local key matches the server's.
                    _accessor.Get<ICanCreate<MemberWorkout>>().Create(x =>
                    {
                        x.Id = favorite.Id;
                        x.MemberId = favorite.MemberId;
                        x.WorkoutId = favorite.WorkoutId;
                        x.IsFavorite = true;
                    }, null);
                }
                else
                {
                    local.IsFavorite = true;
                    _accessor.Get<ICanSave<MemberWorkout>>().Save(local);
                }
            }
            else
            {
                await favorites.RemoveAsync(workout.Id);
                // With no local row there is nothing to unmark, but the server removal above has
                // still run.
                if (local != null)
                {
                    local.IsFavorite = false;
                    _accessor.Get<ICanSave<MemberWorkout>>().Save(local);
                }
            }
            _accessor.Get<IUnitOfWork>().Commit();
            _saved.OnNext(workout);
        }
    }
}
