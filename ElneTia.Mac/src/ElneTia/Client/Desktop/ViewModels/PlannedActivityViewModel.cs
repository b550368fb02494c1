/*
 * Presents one planned activity from Model in the modal. The derived read-only properties are
 * refreshed by raising their change notifications whenever Model is replaced. DisplayNotes is a
 * separate settable text. OpenOnlineCommand opens the activity's online calendar page by its id.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Calendar;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A planned activity shown in the modal, with its notes; it is in the past once its day is over.
    /// </summary>
    public class PlannedActivityViewModel : ItemViewModel<CalendarPlannedActivityData>
    {
        /// <summary>
        /// Lists the derived properties to refresh on a new Model; one missing here would keep its
        /// old value on screen.
        /// </summary>
        static readonly string[] ModelProperties = { nameof(Distance), nameof(Duration), nameof(Tss), nameof(Date), nameof(IsCompleted), nameof(IsInPast) };

        string _displayNotes;

        public PlannedActivityViewModel(IAccessor accessor) : base(accessor)
        {
            this.WhenAnyValue(x => x.Model)
                .Subscribe(_ =>
                {
                    foreach (var property in ModelProperties)
                        this.RaisePropertyChanged(property);
                })
                .RegisterWith(this);
            // Reads Model.Id when it runs, not at construction, so it opens the activity current
            // at that moment and needs a Model set.
            OpenOnlineCommand = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar($"activities/{Model.Id}"));
        }

        public string DisplayNotes
        {
            get { return _displayNotes; }
            set { this.RaiseAndSetIfChanged(ref _displayNotes, value); }
        }

        public double? Distance => Model?.Distance;

        public TimeSpan? Duration => Model?.Duration;

        public int? Tss => Model?.Tss;

        /// <summary>
        /// Without a Model this reads DateTime's default value rather than null.
        /// </summary>
        public DateTime Date => Model?.Date ?? default(DateTime);

        public bool IsCompleted => Model?.IsComplete ?? false;

        /// <summary>
        /// Compares only the date parts against today's local date, so an activity dated today is
        /// not in the past until midnight. With no date the result is false.
        /// </summary>
        public bool IsInPast => Model?.Date != null && Model.Date.Value.Date < DateTime.Today;

        public ReactiveCommand<Unit, Unit> OpenOnlineCommand { get; }
    }
}
