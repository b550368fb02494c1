using System;
using System.Threading.Tasks;
using ElneTia.Model;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// The member's favourite workouts.
    /// </summary>
    public class WorkoutFavorites
    {
        private readonly ApiClientContext _context;

        public WorkoutFavorites(ApiClientContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public Task<SyncPageModel<WorkoutFavoriteModel>> GetAsync()
        {
            return _context.GetItemsAsync<WorkoutFavoriteModel>("favorites");
        }

        /// <summary>
        /// Marks the workout a favourite of the member: PUT favorites/{workoutId}.
        /// </summary>
        public Task<WorkoutFavoriteModel> AddAsync(int workoutId)
        {
            return _context.PutAsync<WorkoutFavoriteModel>("favorites/" + workoutId);
        }

        /// <summary>
        /// Unmarks it: DELETE favorites/{workoutId}.
        /// </summary>
        public Task RemoveAsync(int workoutId)
        {
            return _context.DeleteAsync("favorites/" + workoutId);
        }
    }
}
