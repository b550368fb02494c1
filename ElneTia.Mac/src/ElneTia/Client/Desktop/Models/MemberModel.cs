using ReactiveUI;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The signed-in member's settings as the views read them.
    /// </summary>
    public class MemberModel : ReactiveObject
    {
        bool _isMetric;

        public bool IsMetric
        {
            get { return _isMetric; }
            set { this.RaiseAndSetIfChanged(ref _isMetric, value); }
        }
    }
}
