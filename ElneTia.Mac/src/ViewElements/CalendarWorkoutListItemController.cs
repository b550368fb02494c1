/*
 * Builds a macOS calendar list row for one workout: a date row view that hosts a workout content
 * view, both fed one-way from the item's view model. The constructor sets up the property bindings
 * and the favorite toggle. OnCellViewSet places the date row inside the list cell once the list
 * supplies one. Content and View are created by their property initializers, so both exist before
 * the constructor body uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.ViewElements
{
	public class CalendarWorkoutListItemController : ListItemController<MacOsCalendarItemViewModel<WorkoutItemViewModel>>
	{
		/// <summary>
		/// Turns a null string into an empty string, so the bound text fields never receive null.
		/// </summary>
		private static readonly IBindingTypeConverter
			_nullConverter = new DelegateBindingTypeConverter<string, string>(x => x ?? "");

		/// <summary>
		/// Hides the date view for any row whose Index is above zero. Index 0 keeps the date
		/// visible, while Index 2 hides it.
		/// </summary>
		private static readonly IBindingTypeConverter _multiDayVisibilityConverter =
			new DelegateBindingTypeConverter<int, bool>(x => x > 0);

		/// <summary>
		/// Past items are drawn at 0.2 alpha. All other items stay fully opaque at 1.
		/// </summary>
		private static readonly IBindingTypeConverter _skippedConverter =
			new DelegateBindingTypeConverter<bool, nfloat>(x => x ? 0.2f : 1);

		public CalendarWorkoutListItemController(MacOsCalendarItemViewModel<WorkoutItemViewModel> viewModel) : base(
			viewModel)
		{
			// Puts the workout view inside the date row, so the date row added in OnCellViewSet
			// brings the workout content with it.
			View.Content = Content;

			this.OneWayBind(ViewModel, vm => vm.Date, i => i.View.DateView.Date)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.IsPast, i => i.View.DateView.IsPast)
				.RegisterWith(this);


			this.OneWayBind(ViewModel, vm => vm.IsPast, i => i.Content.AlphaValue, _skippedConverter)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.IsToday, i => i.View.DateView.IsToday)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Index, i => i.View.DateView.Hidden, _multiDayVisibilityConverter)
				.RegisterWith(this);


			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Name, i => i.Content.WorkoutName, _nullConverter)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Duration, i => i.Content.Duration)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Tss, i => i.Content.Tss)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IntensityFactorFormatted, i => i.Content.IntensityFactor,
				_nullConverter)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.HasPrescribedValues,
				i => i.Content.HasPrescribedValues)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.ZonesFormatted,
				i => i.Content.Zones, _nullConverter)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.RideCount, i => i.Content.RideCount)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.HasInstructions,
				i => i.Content.IconsGroup.ShowInstructions)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsCustom, i => i.Content.IconsGroup.ShowCustom)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsVideo, i => i.Content.IconsGroup.ShowVideo)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsTeam, i => i.Content.IconsGroup.ShowTeam)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.VideoPublisherName,
				i => i.Content.IconsGroup.VideoToolTip)
				.RegisterWith(this);
			// Joins the team names one per line and trims the result. For example, ["A","B"] gives
			// "A\nB". A null or empty list gives an empty tooltip.
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Teams, i => i.Content.IconsGroup.TeamToolTip,
				new DelegateBindingTypeConverter<List<string>, string>(
					x => x != null && x.Any() ? string.Join("\n", x).Trim() : string.Empty
				)
			)
				.RegisterWith(this);
			
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsFavorite, i => i.Content.IsFavorite)
				.RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Image, i => i.Content.Image)
				.RegisterWith(this);

			// Both favorite buttons take the same path. Each press flips the model's flag from the
			// view model's current IsFavorite and then runs Save. The flag must be set before
			// saving so the new value is the one stored.
			Observable.Merge(
				Observable.FromEventPattern(h => Content.FavoriteButton.Activated += h,
					h => Content.FavoriteButton.Activated -= h),
				Observable.FromEventPattern(h => Content.ActiveFavoriteButton.Activated += h,
					h => Content.ActiveFavoriteButton.Activated -= h)
			).Subscribe(_ =>
			{
				ViewModel.ContentViewModel.Model.IsFavorite = !ViewModel.ContentViewModel.IsFavorite;
				ViewModel.ContentViewModel.Save.ExecuteCommand();
			}).RegisterWith(this);
		}

		/// <summary>
		/// Autoresizing masks are turned off so layout comes only from explicit constraints.
		/// </summary>
		public WorkoutItemView Content { get; } =
			new WorkoutItemView
			{
				TranslatesAutoresizingMaskIntoConstraints = false,
				WantsLayer = true
			};

		public CalendarDateRowView View { get; } =
			new CalendarDateRowView
			{
				TranslatesAutoresizingMaskIntoConstraints = false,
				WantsLayer = true
			};

		/// <summary>
		/// The base handler runs first. A null cell adds nothing. Otherwise the date row is pinned
		/// to the cell's left and top edges, with an offset of 10 on the right and bottom.
		/// </summary>
		protected override void OnCellViewSet(PaintableListCellView cellView)
		{
			base.OnCellViewSet(cellView);
			if (cellView == null) return;
			cellView.AddSubview(View);
			cellView.AddConstraints(
				View.WithSameLeft(cellView),
				View.WithSameTop(cellView),
				View.AtRightOf(cellView, 10),
				View.AtBottomOf(cellView, 10)
			);
		}
	}
}
