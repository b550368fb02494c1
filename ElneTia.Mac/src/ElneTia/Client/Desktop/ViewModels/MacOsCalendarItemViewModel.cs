/*
 * Wraps a calendar row model for binding. Each new Model copies the row's date, past and today
 * flags, index and race priority into notifying properties. It also hands the row's content to a
 * content view model of type T, made once per row. A null Model resets every property to its
 * default and gives the content view model null.
 */
using System;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Client.Desktop.Models;
using ElneTia.Interfaces;
using ElneTia.Model.Enums;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A calendar row: the day part (date, past, today, position in the day) and the view model
    /// of what the row shows, which gets the row's content as its model.
    /// </summary>
    public class MacOsCalendarItemViewModel<T> : ItemViewModel<MacOsCalendarItemModel> where T : BaseViewModel
    {
        DateTime _date;
        bool _isPast;
        bool _isToday;
        int _index;
        RacePriority _racePriority;

        public MacOsCalendarItemViewModel(IAccessor accessor) : base(accessor)
        {
            // One content view model serves for the row's whole life. Changing Model reuses it
            // with new content rather than making another.
            ContentViewModel = accessor.Get<T>();
            ContentViewModel.RegisterWith(this);

            this.WhenAnyValue(x => x.Model)
                .Subscribe(model =>
                {
                    // The date flags are copied when the model arrives. A row kept past midnight
                    // keeps its old today and past flags until its Model is set again.
                    Date = model?.Item.Date ?? default(DateTime);
                    IsPast = model?.IsPast ?? false;
                    IsToday = model?.IsToday ?? false;
                    Index = model?.Index ?? 0;
                    RacePriority = model?.RacePriority ?? RacePriority.None;
                    ContentViewModel.SetModel(model?.Content);
                })
                .RegisterWith(this);
        }

        public T ContentViewModel { get; }

        public DateTime Date
        {
            get { return _date; }
            private set { this.RaiseAndSetIfChanged(ref _date, value); }
        }

        public bool IsPast
        {
            get { return _isPast; }
            private set { this.RaiseAndSetIfChanged(ref _isPast, value); }
        }

        public bool IsToday
        {
            get { return _isToday; }
            private set { this.RaiseAndSetIfChanged(ref _isToday, value); }
        }

        public int Index
        {
            get { return _index; }
            private set { this.RaiseAndSetIfChanged(ref _index, value); }
        }

        public RacePriority RacePriority
        {
            get { return _racePriority; }
            private set { this.RaiseAndSetIfChanged(ref _racePriority, value); }
        }
    }
}
