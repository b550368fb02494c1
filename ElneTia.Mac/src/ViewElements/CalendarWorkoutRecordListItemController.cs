/*
 * Shows one workout record in a calendar list cell by binding a calendar item view model to a date
 * row view that wraps a workout record item view. The constructor nests Content inside View, then
 * sets up one-way bindings from the item's date flags and the record's statistics. Nullable
 * numbers are turned into display strings, with dash placeholders when a value is missing. A
 * reactive pipeline picks the record image and assigns it on the main thread. When the base class
 * supplies a cell view, View is added to it and held in place by constraints.
 */
using System;
using System.Linq;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;
using ElneTia.Model.Enums;
using ElneTia.Devices.Mac;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using AppKit;
using Splat;
using System.Reactive.Linq;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ReactiveUI;

namespace ElneTia.Mac.ViewElements
{
    /// <summary>
    /// Calendar list item controller for a workout record.
    /// </summary>
    public class CalendarWorkoutRecordListItemController : ListItemController<MacOsCalendarItemViewModel<WorkoutRecordItemViewModel>>
    {
        /// <summary>
        /// Drives DateView.Hidden from Index: index 0 (or less) gives false, so the date shows,
        /// while any positive index hides it, e.g. index 2 gives true.
        /// </summary>
        private static readonly IBindingTypeConverter _multiDayVisibilityConverter = new DelegateBindingTypeConverter<int, bool>(x => x > 0);

        /// <summary>
        /// Autoresizing translation is off so only the constraints added in OnCellViewSet decide
        /// where the view sits.
        /// </summary>
        public WorkoutRecordItemView Content { get; } = new WorkoutRecordItemView { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true };

        public CalendarDateRowView View { get; } = new CalendarDateRowView { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true};

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ElneTia.Mac.ViewElements.CalendarWorkoutRecordListItemController"/> class.
        /// </summary>
        /// <param name="viewModel">Calendar item view model.</param>
        public CalendarWorkoutRecordListItemController(MacOsCalendarItemViewModel<WorkoutRecordItemViewModel> viewModel) : base(viewModel)
        {
            // Nesting the item view inside the date row means that adding View to a cell brings
            // both views along.
            View.Content = Content;
            this.OneWayBind(ViewModel, vm => vm.Date, i => i.View.DateView.Date).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsPast, i => i.View.DateView.IsPast).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsToday, i => i.View.DateView.IsToday).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Index, i => i.View.DateView.Hidden, _multiDayVisibilityConverter);
            this.OneWayBind(ViewModel, vm => vm.RacePriority, i => i.Content.RacePriority).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.AverageSpeed, i => i.Content.AverageSpeed).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Distance, i => i.Content.Distance).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Name, i => i.Content.WorkoutName).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.DateTime, i => i.Content.RideDate).RegisterWith(this);

            // Shows hours, minutes and seconds, e.g. 1 h 5 min 3 s becomes "1:05:03"; a null
            // duration shows "-:--:--".
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Duration, i => i.Content.Duration, new DelegateBindingTypeConverter<TimeSpan?, string>(x => x?.ToString("h\\:mm\\:ss") ?? "-:--:--")).RegisterWith(this);
            // F0 rounds to a whole number, e.g. 87.6 becomes "88"; null shows "---". The bindings
            // below use the same pattern.
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Tss, i => i.Content.Tss, new DelegateBindingTypeConverter<double?, string>(x => x?.ToString("F0") ?? "---")).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.PrescribedTss, i => i.Content.PrescribedTss, new DelegateBindingTypeConverter<double?, string>(x => x?.ToString("F0") ?? "---")).RegisterWith(this);
            // NormalizedPower feeds both Np here and Power further down, so the two fields always
            // show the same value.
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.NormalizedPower, i => i.Content.Np, new DelegateBindingTypeConverter<int?, string>(x => x?.ToString("F0") ?? "---")).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Kj, i => i.Content.Kj, new DelegateBindingTypeConverter<double?, string>(x => x?.ToString("F0") ?? "---")).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.PrescribedKj, i => i.Content.PrescribedKj, new DelegateBindingTypeConverter<double?, string>(x => x?.ToString("F0") ?? "---")).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.NormalizedPower, i => i.Content.Power, new DelegateBindingTypeConverter<int?, string>(x => x?.ToString("F0") ?? "---")).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Ftp, i => i.Content.Ftp).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IntensityFactorFormatted, i => i.Content.IntensityFactor).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.PrescribedIntensityFactorFormatted, i => i.Content.PrescribedIntensityFactor).RegisterWith(this);
            // The team marker shows only when the list is non-null and holds at least one entry.
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.Teams, i => i.Content.ShowTeam, new DelegateBindingTypeConverter<System.Collections.Generic.List<string>, bool>(x => x != null && x.Any())).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsCustom, i => i.Content.ShowCustom).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsOutside, i => i.Content.IsOutside).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.IsVideo, i => i.Content.ShowVideo).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.HasNotes, i => i.Content.ShowNotes).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ContentViewModel.HasPrescribedValues, i => i.Content.HasPrescribedValues).RegisterWith(this);

            // Runs again whenever the Model reference on the path changes. A null model clears the
            // image, and an indoor record uses Image.
            this.WhenAnyValue(vc => vc.ViewModel.ContentViewModel.Model)
                .Select(m =>
                {
                    if (m == null)
                    {
                        return null;
                    }

                    if (!m.IsOutside)
                    {
                        return m.Image;
                    }
                    // For outdoor rides the outdoor image is requested before it is read; if
                    // OutsideImage is still null, Image is used instead.
                    m.RequestOutsideRideImage();
                    return m.OutsideImage ?? m.Image;
                })
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(image => Content.Image = image)
                .RegisterWith(this);

            // Content calls this delegate to choose units; it answers metric when there is no view
            // model or no current member.
            Content.IsMetricFunc = () => ViewModel?.ContentViewModel.MemberService.CurrentMember?.IsMetric ?? true;
        }

        protected override void OnCellViewSet(PaintableListCellView cellView)
        {
            // The base method runs for every value, null included; a null cell gets nothing added.
            base.OnCellViewSet(cellView);
            if (cellView == null)
            {
                return;
            }

            cellView.AddSubview(View);
            // Pins View's left and top edges to the cell and gives the right and bottom helpers a
            // value of 10.
            cellView.AddConstraints(View.WithSameLeft(cellView),
                                    View.WithSameTop(cellView),
                                    View.AtRightOf(cellView, 10),
                                    View.AtBottomOf(cellView, 10));
        }
    }
}
