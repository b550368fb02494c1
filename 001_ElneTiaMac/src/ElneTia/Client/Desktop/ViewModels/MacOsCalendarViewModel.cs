using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop.Models;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The calendar as one list of rows, a day or one thing on a day each.
    /// </summary>
    public class MacOsCalendarViewModel : CalendarViewModel
    {
        public MacOsCalendarViewModel(IAccessor accessor) : base(accessor)
        {
            SelectCommand = ReactiveCommand.Create<MacOsCalendarItemModel>(Select);
        }

        /// <summary>
        /// Filled from the calendar data source with the sync issue.
        /// </summary>
        public ReactiveList<MacOsCalendarItemModel> Items { get; } = new ReactiveList<MacOsCalendarItemModel>();

        public ReactiveCommand<MacOsCalendarItemModel, Unit> SelectCommand { get; }

        /// <summary>
        /// Opens what the row shows in the modal region; a day with nothing on it opens nothing.
        /// </summary>
        void Select(MacOsCalendarItemModel item)
        {
            switch (item?.Content)
            {
                case WorkoutModel workout:
                    WorkoutViewModel.Show(Accessor, workout);
                    break;
                case WorkoutRecordModel record:
                    Show(Accessor.Get<WorkoutRecordViewModel>(), record);
                    break;
                case CalendarPlannedActivityData plannedActivity:
                    Show(Accessor.Get<PlannedActivityViewModel>(), plannedActivity);
                    break;
                case Domain.Annotation annotation:
                    var annotationViewModel = Accessor.Get<AnnotationViewModel>();
                    annotationViewModel.StyleIndex = annotation.StyleIndex;
                    annotationViewModel.Title = annotation.Title;
                    Accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, annotationViewModel);
                    break;
            }
        }

        void Show<T>(ItemViewModel<T> viewModel, T model) where T : class
        {
            viewModel.Model = model;
            Accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, viewModel);
        }
    }
}
