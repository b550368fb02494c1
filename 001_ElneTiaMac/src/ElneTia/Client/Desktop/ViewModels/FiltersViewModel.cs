using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The workout filter panel's state: the options offered, the ones checked, and the chosen
    /// sort order.
    /// </summary>
    public class FiltersViewModel : ViewModel
    {
        IReactiveList<string> _durations;
        IReactiveList<string> _zones;
        IReactiveList<string> _intensities;
        bool _hasInstructions;
        string _countFormatted;
        string _term;
        readonly ObservableAsPropertyHelper<bool> _isFiltering;
        string _sortKey;
        bool _sortAscending;

        public FiltersViewModel(IAccessor accessor) : base(accessor)
        {
            Durations = new ReactiveList<string>();
            Zones = new ReactiveList<string>();
            Intensities = new ReactiveList<string>();

            Observable.Merge(
                    Durations.Changed.Select(_ => Unit.Default),
                    Zones.Changed.Select(_ => Unit.Default),
                    Intensities.Changed.Select(_ => Unit.Default),
                    this.WhenAnyValue(x => x.HasInstructions).Select(_ => Unit.Default))
                .Select(_ => HasInstructions || Durations.Any() || Zones.Any() || Intensities.Any())
                .ToProperty(this, x => x.IsFiltering, out _isFiltering)
                .RegisterWith(this);

            Reset = ReactiveCommand.Create(() =>
            {
                Durations.Clear();
                Zones.Clear();
                Intensities.Clear();
                HasInstructions = false;
            });

            SortNameAscending = SortBy("Name", true);
            SortNameDescending = SortBy("Name", false);
            SortUpdatedAscending = SortBy("Updated", true);
            SortUpdatedDescending = SortBy("Updated", false);
            SortDurationAscending = SortBy("Duration", true);
            SortDurationDescending = SortBy("Duration", false);
            SortTssAscending = SortBy("Tss", true);
            SortTssDescending = SortBy("Tss", false);
            SortIntensityFactorAscending = SortBy("IntensityFactor", true);
            SortIntensityFactorDescending = SortBy("IntensityFactor", false);
        }

        ReactiveCommand<Unit, Unit> SortBy(string key, bool ascending)
        {
            // The workout lists apply the chosen order once they are filled from the workout
            // repository (issue of its own).
            return ReactiveCommand.Create(() =>
            {
                _sortKey = key;
                _sortAscending = ascending;
            });
        }

        public string[] AvailableDurations { get; } = { "0-30 min", "30-60 min", "60-90 min", "90+ min" };

        public string[] AvailableZones { get; } = { "Recovery", "Endurance", "Tempo", "Sweet Spot", "Threshold", "VO2 Max", "Anaerobic" };

        public string[] AvailableIntensities { get; } = { "Low", "Moderate", "High" };

        public IReactiveList<string> Durations { get { return _durations; } private set { this.RaiseAndSetIfChanged(ref _durations, value); } }

        public IReactiveList<string> Zones { get { return _zones; } private set { this.RaiseAndSetIfChanged(ref _zones, value); } }

        public IReactiveList<string> Intensities { get { return _intensities; } private set { this.RaiseAndSetIfChanged(ref _intensities, value); } }

        public bool HasInstructions { get { return _hasInstructions; } set { this.RaiseAndSetIfChanged(ref _hasInstructions, value); } }

        public bool IsFiltering => _isFiltering.Value;

        public string Term { get { return _term; } set { this.RaiseAndSetIfChanged(ref _term, value); } }

        /// <summary>
        /// How many workouts pass the filters; set by the workout list once it is filled.
        /// </summary>
        public string CountFormatted { get { return _countFormatted; } set { this.RaiseAndSetIfChanged(ref _countFormatted, value); } }

        public ReactiveCommand<Unit, Unit> Reset { get; }

        public ReactiveCommand<Unit, Unit> SortNameAscending { get; }
        public ReactiveCommand<Unit, Unit> SortNameDescending { get; }
        public ReactiveCommand<Unit, Unit> SortUpdatedAscending { get; }
        public ReactiveCommand<Unit, Unit> SortUpdatedDescending { get; }
        public ReactiveCommand<Unit, Unit> SortDurationAscending { get; }
        public ReactiveCommand<Unit, Unit> SortDurationDescending { get; }
        public ReactiveCommand<Unit, Unit> SortTssAscending { get; }
        public ReactiveCommand<Unit, Unit> SortTssDescending { get; }
        public ReactiveCommand<Unit, Unit> SortIntensityFactorAscending { get; }
        public ReactiveCommand<Unit, Unit> SortIntensityFactorDescending { get; }
    }
}
