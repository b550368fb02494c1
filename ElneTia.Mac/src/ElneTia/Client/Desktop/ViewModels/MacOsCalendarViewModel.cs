using System;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Interfaces;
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
            Load();
            Accessor.Get<ICalendarOnboardingPopupService>().ShowIfNeeded();
        }

        /// <summary>
        /// Filled from the calendar data source, a row per entry.
        /// </summary>
        public ReactiveList<MacOsCalendarItemModel> Items { get; } = new ReactiveList<MacOsCalendarItemModel>();

        public ReactiveCommand<MacOsCalendarItemModel, Unit> SelectCommand { get; }

        protected override void Reload() => Load();

        /// <summary>
        /// Reads the calendar; each entry's index counts the entries before it on its day.
        /// </summary>
        void Load()
        {
            IsLoading = true;
            Items.Clear();
            var index = 0;
            CalendarItem previous = null;
            foreach (var item in Accessor.Get<ICalendarDataSource>().GetItems())
            {
                index = previous != null && previous.Date == item.Date ? index + 1 : 0;
                previous = item;
                Items.Add(new MacOsCalendarItemModel
                {
                    Item = item,
                    Index = index,
                    RacePriority = (item.Content as CalendarPlannedActivityData)?.RacePriority ?? Model.Enums.RacePriority.None
                });
            }
            IsLoading = false;
        }

        /// <summary>
        /// Opens what the row shows in the modal region; a day with nothing on it opens nothing.
        /// </summary>
        void Select(MacOsCalendarItemModel item)
        {
            switch (item?.Content)
            {
                case WorkoutModel workout:
                    // The lists' model of the workout carries its zones, icons and teams.
                    WorkoutViewModel.Show(Accessor, Accessor.Get<IModelCache<WorkoutModel>>().Data.FirstOrDefault(x => x.Id == workout.Id) ?? workout);
                    break;
                case WorkoutRecordModel record:
                    var recordViewModel = Accessor.Get<WorkoutRecordViewModel>();
                    // A deleted ride leaves the calendar.
                    recordViewModel.Deleted.Subscribe(_ => Load());
                    Show(recordViewModel, record);
                    break;
                case CalendarPlannedActivityData plannedActivity:
                    var plannedActivityViewModel = Accessor.Get<PlannedActivityViewModel>();
                    plannedActivityViewModel.DisplayNotes = plannedActivity.Notes;
                    Show(plannedActivityViewModel, plannedActivity);
                    break;
                case Domain.Annotation annotation:
                    var annotationViewModel = Accessor.Get<AnnotationViewModel>();
                    annotationViewModel.Id = annotation.Id;
                    annotationViewModel.StyleIndex = annotation.StyleIndex;
                    annotationViewModel.Title = annotation.Title;
                    annotationViewModel.Text = annotation.Notes;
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
