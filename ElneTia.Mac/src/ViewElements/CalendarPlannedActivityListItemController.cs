/*
 * Drives one calendar list row for a planned activity: a date-row view wraps an activity item
 * view, and one-way ReactiveUI bindings fill both from the row's view model. Every binding and
 * subscription is registered with the controller, which ties it to the controller's lifetime. Past
 * activities that are not complete are dimmed, and the distance display follows the current
 * member's metric setting. When the base class supplies a cell view, the row view is added to it
 * and pinned with constraints, inset 10 points at the right and bottom.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.ViewElements
{
	public class CalendarPlannedActivityListItemController : ListItemController<MacOsCalendarItemViewModel<PlannedActivityItemViewModel>>
	{
		/// <summary>
		/// Turns the row index into the date view's Hidden flag: index 0 shows the date, and any
		/// later index hides it.
		/// </summary>
		private static readonly IBindingTypeConverter _multiDayVisibilityConverter = new DelegateBindingTypeConverter<int, bool>(x => x > 0);

		public GenericActivityItemView Content
		{
			get;
		} = new GenericActivityItemView
		{
			TranslatesAutoresizingMaskIntoConstraints = false,
			WantsLayer = true
		};

		public CalendarDateRowView View
		{
			get;
		} = new CalendarDateRowView
		{
			TranslatesAutoresizingMaskIntoConstraints = false,
			WantsLayer = true
		};


		public CalendarPlannedActivityListItemController(MacOsCalendarItemViewModel<PlannedActivityItemViewModel> viewModel) : base(viewModel)
		{
			// Putting the item view inside the row view lets the bindings below reach the whole
			// row through View and Content.
			View.Content = Content;

			this.OneWayBind(ViewModel, vm => vm.Date, i => i.View.DateView.Date).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsPast, i => i.View.DateView.IsPast).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsToday, i => i.View.DateView.IsToday).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.Index, i => i.View.DateView.Hidden, _multiDayVisibilityConverter).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Model.Name, i => i.Content.Name).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Model.Type, i => i.Content.ActivityType).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Distance, i => i.Content.Distance).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Duration, i => i.Content.Duration).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Tss, i => i.Content.Tss).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Model.Date, i => i.Content.Date).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsComplete, i => i.Content.IsCompleted).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.RacePriority, i => i.Content.RacePriority).RegisterWith(this);


			// Dims the row only when the day is past and the activity is not complete, e.g. isPast
			// true and isComplete false gives an alpha of 0.2.
			this.WhenAnyValue(i => i.ViewModel.IsPast, i => i.ViewModel.ContentViewModel.IsComplete, (isPast, isComplete) => isPast && !isComplete)
				.Subscribe(x => { View.Content.AlphaValue = x ? 0.2f : 1f; })
				.RegisterWith(this);

			// Moves to the main-thread scheduler before setting IsMetric on the view.
			AppDelegate.Accessor.Get<MemberModelCache>()
				.WhenAnyValue(x => x.Current.IsMetric)
				.ObserveOn(RxApp.MainThreadScheduler)
				.Subscribe(x => {Content.IsMetric = x;})
				.RegisterWith(this);
		}


		protected override void OnCellViewSet(PaintableListCellView cellView)
		{
			base.OnCellViewSet(cellView);

			// A null cell view is still passed to the base class, but no view or constraints are
			// added.
			if (cellView == null) return;

			cellView.AddSubview(View);
			cellView.AddConstraints(
				View.WithSameLeft(cellView),
				View.WithSameTop(cellView),
				View.AtRightOf(cellView, 10),
				View.AtBottomOf(cellView, 10));
		}
	}
}
