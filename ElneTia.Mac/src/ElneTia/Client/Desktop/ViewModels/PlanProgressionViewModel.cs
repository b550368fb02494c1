/*
 * Holds one category's plan progression, both the projection and the plan buttons shown for it;
 * each setter raises a change notice only when the new value differs.
 */
using System.Collections.Generic;
using ReactiveUI;
using ElneTia.Client.Queries;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A progression of plans of one category, from low to high volume.
    /// </summary>
    public class PlanProgressionViewModel : ViewModel
    {
        PlanProgressionProjection _projection;
        /// <summary>
        /// Starts as an empty array, so a view reading Plans before it is set gets no items instead
        /// of null.
        /// </summary>
        IEnumerable<PlanSummaryViewModel> _plans = new PlanSummaryViewModel[0];

        public PlanProgressionProjection Projection
        {
            get { return _projection; }
            set { this.RaiseAndSetIfChanged(ref _projection, value); }
        }

        public IEnumerable<PlanSummaryViewModel> Plans
        {
            get { return _plans; }
            set { this.RaiseAndSetIfChanged(ref _plans, value); }
        }
    }
}
