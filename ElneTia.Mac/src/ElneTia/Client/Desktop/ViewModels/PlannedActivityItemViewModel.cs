/*
 * Exposes a calendar planned activity's distance, duration, TSS, race priority and completion as
 * read-only properties computed from Model. These have no setters, so the constructor raises a
 * change for each of them whenever Model is replaced. Without a Model they read null,
 * RacePriority.None or false.
 */
using System;
using ReactiveUI;
using ElneTia.Client.Calendar;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Model.Enums;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A planned activity in the calendar.
    /// </summary>
    public class PlannedActivityItemViewModel : ItemViewModel<CalendarPlannedActivityData>
    {
        /// <summary>
        /// Must name every property derived from Model; a property left out would stay stale in the
        /// view after Model changes.
        /// </summary>
        static readonly string[] ModelProperties = { nameof(Distance), nameof(Duration), nameof(Tss), nameof(RacePriority), nameof(IsComplete) };

        public PlannedActivityItemViewModel(IAccessor accessor) : base(accessor)
        {
            this.WhenAnyValue(x => x.Model)
                .Subscribe(_ =>
                {
                    foreach (var property in ModelProperties)
                        this.RaisePropertyChanged(property);
                })
                .RegisterWith(this);
        }

        public int? Distance => Model?.Distance;

        public TimeSpan? Duration => Model?.Duration;

        public int? Tss => Model?.Tss;

        public RacePriority RacePriority => Model?.RacePriority ?? RacePriority.None;

        public bool IsComplete => Model?.IsComplete ?? false;
    }
}
