using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The message shown when the filters and the search leave no workout.
    /// </summary>
    public class WorkoutsEmptyViewModel : ViewModel
    {
        public WorkoutsEmptyViewModel(IAccessor accessor) : base(accessor)
        {
            ClearFiltersAndSearch = ReactiveCommand.Create(() =>
            {
                var filters = Accessor.Get<FiltersViewModel>();
                filters.Reset.Execute().Subscribe();
                filters.Term = string.Empty;
            });
        }

        public ReactiveCommand<Unit, Unit> ClearFiltersAndSearch { get; }
    }
}
