using ReactiveUI;
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One week of a plan, in its place among the plan's weeks.
    /// </summary>
    public class PlanWeekViewModel : ItemViewModel<PlanWeekModel>
    {
        int _sortOrder;

        public int SortOrder
        {
            get { return _sortOrder; }
            set { this.RaiseAndSetIfChanged(ref _sortOrder, value); }
        }
    }
}
