using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Domain;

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

        /// <summary>
        /// Takes what the views read from the signed-in member, as loaded or changed.
        /// </summary>
        public void Load(Member member)
        {
            Current = new MemberModel { IsMetric = member.IsMetric };
        }
    }
}
