/*
 * Presents a workout record's values to a calendar row, reading each one directly from Model with
 * null-safe fallbacks. Without a model, a row shows null values, false flags and the default
 * DateTime. The properties are computed rather than stored, so a subscription on Model raises a
 * change notification for every listed name whenever the model is replaced.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A ride in the calendar: the record's values as the row shows them.
    /// </summary>
    public class WorkoutRecordItemViewModel : ItemViewModel<WorkoutRecordModel>
    {
        /// <summary>
        /// These are the names announced on each model change; a computed property added below
        /// needs its name here, or its binding won't refresh on a new model.
        /// </summary>
        static readonly string[] ModelProperties =
        {
            nameof(Name), nameof(DateTime), nameof(Duration), nameof(Distance), nameof(AverageSpeed), nameof(Tss),
            nameof(PrescribedTss), nameof(Kj), nameof(PrescribedKj), nameof(NormalizedPower), nameof(Ftp),
            nameof(IntensityFactorFormatted), nameof(PrescribedIntensityFactorFormatted), nameof(Teams), nameof(IsCustom),
            nameof(IsOutside), nameof(IsVideo), nameof(HasNotes), nameof(HasPrescribedValues)
        };

        public WorkoutRecordItemViewModel(IAccessor accessor, IMemberService memberService) : base(accessor)
        {
            MemberService = memberService;

            // Every value below is read from Model, so a new model changes all of them.
            this.WhenAnyValue(x => x.Model)
                .Subscribe(_ =>
                {
                    foreach (var property in ModelProperties)
                        this.RaisePropertyChanged(property);
                })
                .RegisterWith(this);
        }

        public IMemberService MemberService { get; }

        public string Name => Model?.Name;

        /// <summary>
        /// With no model this yields default(DateTime), not null, so the row's date is never empty.
        /// </summary>
        public DateTime DateTime => Model?.DateTime ?? default(DateTime);

        public TimeSpan? Duration => Model?.Duration;

        public double? Distance => Model?.Distance;

        public double? AverageSpeed => Model?.AverageSpeed;

        public double? Tss => Model?.Tss;

        public double? PrescribedTss => Model?.PrescribedTss;

        public double? Kj => Model?.Kj;

        public double? PrescribedKj => Model?.PrescribedKj;

        public int? NormalizedPower => Model?.NormalizedPower;

        public string Ftp => Model?.Ftp?.ToString();

        /// <summary>
        /// "F2" gives two decimals, e.g. 0.8567 → "0.86"; null if there is no model or no intensity
        /// factor.
        /// </summary>
        public string IntensityFactorFormatted => Model?.IntensityFactor?.ToString("F2");

        public string PrescribedIntensityFactorFormatted => Model?.PrescribedIntensityFactor?.ToString("F2");

        public List<string> Teams => Model?.Teams;

        public bool IsCustom => Model?.IsCustom ?? false;

        public bool IsOutside => Model?.IsOutside ?? false;

        public bool IsVideo => Model?.IsVideo ?? false;

        /// <summary>
        /// Notes that are only spaces or line breaks count as none.
        /// </summary>
        public bool HasNotes => !string.IsNullOrWhiteSpace(Model?.Notes);

        /// <summary>
        /// Only null is tested, so a prescribed value of zero still counts, e.g. PrescribedTss 0
        /// with the other two null → true.
        /// </summary>
        public bool HasPrescribedValues => Model?.PrescribedTss != null || Model?.PrescribedKj != null || Model?.PrescribedIntensityFactor != null;
    }
}
