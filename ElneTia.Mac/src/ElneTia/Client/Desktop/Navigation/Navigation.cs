/*
 * Declares the navigation contracts used by the desktop screens. PlanNavigation is the only class
 * here with a body: it opens a workout through WorkoutViewModel.Show and finishes at once.
 */
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Navigation
{
    public interface INavigationEngine { }
    public class NavigationEngine : INavigationEngine { }
    public interface IPlanNavigation
    {
        Task NavigateToWorkoutAsync(ViewModel from, WorkoutModel workout);
    }
    /// <summary>
    /// Opens what a plan's page links to.
    /// </summary>
    public class PlanNavigation : IPlanNavigation
    {
        readonly IAccessor _accessor;

        public PlanNavigation(IAccessor accessor)
        {
            _accessor = accessor;
        }

        /// <summary>
        /// The from view model is not used. The returned task is already complete, so awaiting it
        /// does not yield.
        /// </summary>
        public Task NavigateToWorkoutAsync(ViewModel from, WorkoutModel workout)
        {
            WorkoutViewModel.Show(_accessor, workout);
            return Task.CompletedTask;
        }
    }
    public interface IProfileNavigation { }
    public class ProfileNavigation : IProfileNavigation { }
    public interface IWorkoutsTabNavigation<T> { }
    public class WorkoutsTabNavigation<T> : IWorkoutsTabNavigation<T> { }
}
