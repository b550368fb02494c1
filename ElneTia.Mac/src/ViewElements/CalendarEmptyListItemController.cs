/*
 * Drives one calendar list row that shows a day with no activities. It hosts a NoActivitiesView,
 * feeds it the view model's date, past/today flags and index through one-way bindings, and binds
 * its three buttons to the content view model's commands. The start-plan and start-workout buttons
 * are added to or removed from the view whenever their command's CanExecute changes. Every binding
 * and subscription is handed to RegisterWith(this).
 */
using System;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class CalendarEmptyListItemController :
        ListItemController<MacOsCalendarItemViewModel<DayCalendarItemViewModel>>
    {
        /// <summary>
        /// Maps Index to the date view's Hidden flag: index 0 keeps the date visible, and any
        /// positive index, for example 2, hides it.
        /// </summary>
        private static readonly IBindingTypeConverter _multiDayVisibilityConverter =
            new DelegateBindingTypeConverter<int, bool>(x => x > 0);

        public NoActivitiesView View { get; } = new NoActivitiesView
            {TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true};

        public CalendarEmptyListItemController(MacOsCalendarItemViewModel<DayCalendarItemViewModel> viewModel) :
            base(viewModel)
        {
            this.OneWayBind(ViewModel, vm => vm.Date, i => i.View.DateView.Date).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsPast, i => i.View.DateView.IsPast).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsToday, i => i.View.DateView.IsToday).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Index, i => i.View.DateView.Hidden, _multiDayVisibilityConverter)
                .RegisterWith(this);

            this.BindCommand(ViewModel,
                vm => vm.ContentViewModel.AddEventCommand, i => i.View.AddActivityButton);
            this.BindCommand(ViewModel,
                vm => vm.ContentViewModel.StartPlanCommand, i => i.View.StartPlanButton);
            this.BindCommand(ViewModel,
                vm => vm.ContentViewModel.StartWorkoutCommand, i => i.View.StartWorkoutButton);

            // Each CanExecute emission flips ShowStartPlanButton, which inserts or removes the
            // button in the stack, so the button is present only while the command can run.
            this.WhenAnyObservable(vc => vc.ViewModel.ContentViewModel.StartPlanCommand.CanExecute)
                .Subscribe(x => { View.ShowStartPlanButton = x; })
                .RegisterWith(this);

            this.WhenAnyObservable(vc => vc.ViewModel.ContentViewModel.StartWorkoutCommand.CanExecute)
                .Subscribe(x => { View.ShowStartWorkoutButton = x; })
                .RegisterWith(this);
        }

        /// <summary>
        /// The view is attached only when a real cell arrives; a null cell is ignored after the
        /// base call. The view is pinned flush to the cell's left and top, with margins of 10
        /// passed to AtRightOf and AtBottomOf on the right and bottom.
        /// </summary>
        protected override void OnCellViewSet(PaintableListCellView cellView)
        {
            base.OnCellViewSet(cellView);

            if (cellView == null) return;
            cellView.AddSubview(View);
            cellView.AddConstraints(
                View.WithSameLeft(cellView),
                View.WithSameTop(cellView),
                View.AtRightOf(cellView, 10f),
                View.AtBottomOf(cellView, 10f));
        }
    }
}
