using ReactiveUI;
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.Repositories
{
    /// <summary>
    /// Keeps the signed-in member's settings at hand for the views.
    /// </summary>
    public class MemberModelCache : ReactiveObject
    {
        MemberModel _current;

        public MemberModel Current
        {
            get { return _current; }
            set { this.RaiseAndSetIfChanged(ref _current, value); }
        }
    }
}
