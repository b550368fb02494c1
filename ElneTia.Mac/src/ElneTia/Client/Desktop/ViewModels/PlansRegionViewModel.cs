using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The training plans tab, whose content region shows the plan screens.
    /// </summary>
    public class PlansRegionViewModel : ViewModel, ITitled
    {
        public PlansRegionViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public string Title => "Training Plans";
    }
}
