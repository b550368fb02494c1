using ReactiveUI;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The ride on screen: its workout player, and whether it is being closed.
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

        public bool IsClosing
        {
            get { return _isClosing; }
            set { this.RaiseAndSetIfChanged(ref _isClosing, value); }
        }
    }
}
