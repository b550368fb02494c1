/*
 * Connects one calendar annotation row's view model to its views. The constructor first places the
 * annotation view inside the date row view. It then binds the date, past and today state, and row
 * index one way into the date part, and the annotation's style index and title into the annotation
 * view, registering every binding with the controller. When a non-null cell view is assigned, the
 * date row view is added to it and held there with layout constraints.
 */
using System;
using AppKit;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.Views;
using ElneTia.Shared.Services;

namespace ElneTia.Mac.ViewElements
{
    public class CalendarAnnotationListItemController : ListItemController<Client.Desktop.ViewModels.MacOsCalendarItemViewModel<Client.Desktop.ViewModels.AnnotationItemViewModel>>
    {
        #region Private Fields

        /// <summary>
        /// Turns the row index into the date view's Hidden flag: index 0 gives false, so the date
        /// is shown, while any later index, e.g. 2, gives true and hides it.
        /// </summary>
        private static readonly IBindingTypeConverter _multiDayVisibilityConverter
            = new DelegateBindingTypeConverter<int, bool>((x) => x > 0);

        #endregion


        public CalendarAnnotationListItemController(Client.Desktop.ViewModels.MacOsCalendarItemViewModel<Client.Desktop.ViewModels.AnnotationItemViewModel> viewModel)
            : base(viewModel)
        {
            // Content and View come from property initializers, which run before this body, so
            // both exist here and the annotation view can be nested before any binding targets it.
            View.Content = Content;

            this.OneWayBind(ViewModel, vm => vm.Date, i => i.View.DateView.Date)
                .RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsPast, i => i.View.DateView.IsPast)
                .RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsToday, i => i.View.DateView.IsToday)
                .RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Index, i => i.View.DateView.Hidden, null, null, _multiDayVisibilityConverter)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Model.StyleIndex, i => i.Content.StyleIndex)
                .RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Model.Title, i => i.Content.Title)
                .RegisterWith(this);
        }

        protected override void OnCellViewSet(PaintableListCellView cellView)
        {
            // The base call runs even for a null cell view; only the attaching below is skipped.
            base.OnCellViewSet(cellView);

            if (cellView == null) { return; }

            cellView.AddSubview(View);
            // View already has TranslatesAutoresizingMaskIntoConstraints off, so these constraints
            // alone fix its size and position inside the cell.
            cellView.AddConstraints(
                View.WithSameLeft(cellView),
                View.WithSameTop(cellView),
                View.AtRightOf(cellView, 10),
                View.AtBottomOf(cellView, 10)
                );
        }

        #region Controls                    

        public AnnotationItemView Content { get; } = new AnnotationItemView
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
            WantsLayer = true
        };

        public CalendarDateRowView View { get; } = new CalendarDateRowView
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
            WantsLayer = true
        };

        #endregion
    }
}
