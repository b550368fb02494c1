using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A tile for one publisher's group of video workouts.
    /// </summary>
    public class VideoGroupItemViewModel : ItemViewModel<VideoGroupModel>
    {
        public string Description => Model?.Description;

        public int WorkoutCount => Model?.WorkoutCount ?? 0;

        public object Logo => Model?.Logo;
    }
}
