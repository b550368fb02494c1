namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// What the team tab shows.
    /// </summary>
    public enum TeamWorkoutsState
    {
        Empty,
        GroupsSelection,
        GroupSelectedEmpty,
        GroupSelectedNoResults,
        WorkoutsList
    }
}
