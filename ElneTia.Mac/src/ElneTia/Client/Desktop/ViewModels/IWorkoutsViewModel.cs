namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A tab of the workout library.
    /// </summary>
    public interface IWorkoutsViewModel
    {
    }
}
