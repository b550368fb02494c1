using ReactiveUI;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The ride on screen: its workout player, its video, and whether it is being closed.
    /// </summary>
    public class RideModel : ReactiveObject
    {
        IWorkoutPlayer _player;
        bool _isClosing;

        public IWorkoutPlayer Player
        {
            get { return _player; }
            set { this.RaiseAndSetIfChanged(ref _player, value); }
        }

        /// <summary>
        /// The video file ridden with; null without video.
        /// </summary>
        public string VideoPath { get; set; }

        public bool IsClosing
        {
            get { return _isClosing; }
            set { this.RaiseAndSetIfChanged(ref _isClosing, value); }
        }
    }
}
