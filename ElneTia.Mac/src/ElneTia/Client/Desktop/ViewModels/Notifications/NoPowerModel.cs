using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// The answer to the no-power warning: null until the member chose.
    /// </summary>
    public class NoPowerModel : ReactiveObject
    {
        bool? _ignoreNoPowerWarning;

        public bool? IgnoreNoPowerWarning
        {
            get { return _ignoreNoPowerWarning; }
            set { this.RaiseAndSetIfChanged(ref _ignoreNoPowerWarning, value); }
        }
    }
}
