/*
 * Displays one workout as a list row by wiring a WorkoutItemViewModel to a WorkoutItemView through
 * one-way bindings for the name, metrics, icon flags, tooltips, favorite state and image. Clicks
 * on either favorite button flip the model's favorite flag and run the view model's Save command.
 * When a cell view is assigned, the controller embeds its view in that cell and pins it there with
 * layout constraints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.ViewElements
{
	public class WorkoutListItemController : ListItemController<WorkoutItemViewModel>
	{
		public WorkoutListItemController(WorkoutItemViewModel viewModel) : base(viewModel)
		{
			this.OneWayBind(ViewModel, vm => vm.Name, i => i.View.WorkoutName, vmToViewConverterOverride: _nullConverter).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.Duration, i => i.View.Duration).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.Tss, i => i.View.Tss).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IntensityFactorFormatted, i => i.View.IntensityFactor, vmToViewConverterOverride: _nullConverter).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.HasPrescribedValues, i => i.View.HasPrescribedValues).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ZonesFormatted, i => i.View.Zones, vmToViewConverterOverride: _nullConverter).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.RideCount, i => i.View.RideCount).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.HasInstructions, i => i.View.IconsGroup.ShowInstructions).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsCustom, i => i.View.IconsGroup.ShowCustom).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsVideo, i => i.View.IconsGroup.ShowVideo).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsTeam, i => i.View.IconsGroup.ShowTeam).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.VideoPublisherName, i => i.View.IconsGroup.VideoToolTip).RegisterWith(this);
			// Joins the team names into a multi-line tooltip, e.g. ["A", "B"] becomes "A\nB"; a
			// null or empty list gives an empty string.
			this.OneWayBind(ViewModel, vm => vm.Teams, i => i.View.IconsGroup.TeamToolTip, vmToViewConverterOverride: new DelegateBindingTypeConverter<List<string>, string>(teams =>
			{
				return teams != null && teams.Any() ? string.Join("\n", teams).Trim() : string.Empty;
			})).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.IsFavorite, i => i.View.IsFavorite).RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Image, i => i.View.Image).RegisterWith(this);

			// The plain and active favorite buttons share one handler, so clicking either one
			// toggles the state.
			Observable.Merge(Observable.FromEventPattern<EventHandler, EventArgs>(h => View.FavoriteButton.Activated += h, h => View.FavoriteButton.Activated -= h),
							Observable.FromEventPattern<EventHandler, EventArgs>(h => View.ActiveFavoriteButton.Activated += h, h => View.ActiveFavoriteButton.Activated -= h))
						  .Subscribe(_ =>
						   {
							   // Writes the inverse of the view model's current flag to the model,
							   // then saves with a null parameter.
							   ViewModel.Model.IsFavorite = !ViewModel.IsFavorite;
							   ViewModel.Save.ExecuteCommand(null);
						   }).RegisterWith<IDisposable>(this);
		}

		protected override void OnCellViewSet(PaintableListCellView cellView)
		{
			base.OnCellViewSet(cellView);
			// After the base call, a null cell leaves the view detached and adds no constraints.
			if (cellView == null) return;

			cellView.AddSubview(View);

			// Left and top are flush with the cell, while the right and bottom constraints take an
			// argument of 10.
			cellView.AddConstraints(new[]
			{
				View.WithSameLeft(cellView),
				View.WithSameTop(cellView),
				View.AtRightOf(cellView, 10),
				View.AtBottomOf(cellView, 10),
			});
		}

		/// <summary>
		/// Shared by all instances, this converter turns null strings into "" for the name,
		/// intensity factor and zones labels.
		/// </summary>
		static readonly IBindingTypeConverter _nullConverter = new DelegateBindingTypeConverter<string, string>(x => x ?? "");
		/// <summary>
		/// Disabling autoresizing-mask translation lets the constraints added in OnCellViewSet
		/// alone decide the view's frame.
		/// </summary>
		public WorkoutItemView View { get; } = new WorkoutItemView { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true };
	}
}
