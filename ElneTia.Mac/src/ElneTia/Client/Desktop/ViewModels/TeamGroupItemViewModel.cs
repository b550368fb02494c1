/*
 * Exposes a team tile's fields from its model. Each falls back to null, zero or false while no
 * model is set.
 */
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A tile for one team.
    /// </summary>
    public class TeamGroupItemViewModel : ItemViewModel<TeamGroupModel>
    {
        public string Name => Model?.Name;

        public string Description => Model?.Description;

        public int WorkoutCount => Model?.WorkoutCount ?? 0;

        public bool IsPrivate => Model?.IsPrivate ?? false;
    }
}
