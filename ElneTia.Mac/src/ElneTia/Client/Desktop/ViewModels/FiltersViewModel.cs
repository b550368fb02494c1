/*
 * Holds the workout filter panel's state: the three option lists, the instructions flag, the
 * search term, and the sort key and direction. Any change to these makes FilterChanged emit a
 * fresh Filter snapshot, which the workout lists use to reload. IsFiltering follows the lists and
 * the flag only. Each sort command sets a key and a direction together. Reset clears the options
 * and the flag but keeps the term and the sort.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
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
        /// <summary>
        /// Created once in the constructor, and the setters are private, so subscriptions to the
        /// lists' Changed streams stay attached to the same lists.
        /// </summary>
        IReactiveList<string> _durations;
        IReactiveList<string> _zones;
        IReactiveList<string> _intensities;
        bool _hasInstructions;
        string _countFormatted;
        string _term;
        readonly ObservableAsPropertyHelper<bool> _isFiltering;
        /// <summary>
        /// Null until a sort command runs, so early Filter snapshots carry no sort key.
        /// </summary>
        string _sortKey;
        /// <summary>
        /// True until a sort command sets it; it changes only through SortBy.
        /// </summary>
        bool _sortAscending = true;

        public FiltersViewModel(IAccessor accessor) : base(accessor)
        {
            Durations = new ReactiveList<string>();
            Zones = new ReactiveList<string>();
            Intensities = new ReactiveList<string>();

            // WhenAnyValue emits at once, so IsFiltering has a value from construction. Term is
            // left out, so a search on its own does not count as filtering. Example: one checked
            // zone and nothing else gives true, and Reset brings it back to false.
            Observable.Merge(
                    Durations.Changed.Select(_ => Unit.Default),
                    Zones.Changed.Select(_ => Unit.Default),
                    Intensities.Changed.Select(_ => Unit.Default),
                    this.WhenAnyValue(x => x.HasInstructions).Select(_ => Unit.Default))
                .Select(_ => HasInstructions || Durations.Any() || Zones.Any() || Intensities.Any())
                .ToProperty(this, x => x.IsFiltering, out _isFiltering)
                .RegisterWith(this);

            // Each clear and the flag change notify separately, so FilterChanged subscribers may
            // see more than one filter for a single Reset. The search term and the sort stay as
            // they are.
            Reset = ReactiveCommand.Create(() =>
            {
                Durations.Clear();
                Zones.Clear();
                Intensities.Clear();
                HasInstructions = false;
            });

            // Every subscriber builds its own merge and gets the current Filter at once through
            // WhenAnyValue, then one Filter per change. A sort command that changes both key and
            // direction sets them one after the other, so it can yield two filters.
            FilterChanged = Observable.Merge(
                    Durations.Changed.Select(_ => Unit.Default),
                    Zones.Changed.Select(_ => Unit.Default),
                    Intensities.Changed.Select(_ => Unit.Default),
                    this.WhenAnyValue(x => x.HasInstructions, x => x.Term, x => x.SortKey, x => x.SortAscending).Select(_ => Unit.Default))
                .Select(_ => Filter);

            SortNameAscending = SortBy("Name", true);
            SortNameDescending = SortBy("Name", false);
            // The panel's Date group offers Newest (newest first) as its ascending choice and Oldest as its descending one.
            SortUpdatedAscending = SortBy("Updated", false);
            SortUpdatedDescending = SortBy("Updated", true);
            SortDurationAscending = SortBy("Duration", true);
            SortDurationDescending = SortBy("Duration", false);
            SortTssAscending = SortBy("Tss", true);
            SortTssDescending = SortBy("Tss", false);
            SortIntensityFactorAscending = SortBy("IntensityFactor", true);
            SortIntensityFactorDescending = SortBy("IntensityFactor", false);
        }

        /// <summary>
        /// Each set notifies only when its value differs, so repeating the current sort emits
        /// nothing.
        /// </summary>
        ReactiveCommand<Unit, Unit> SortBy(string key, bool ascending)
        {
            return ReactiveCommand.Create(() =>
            {
                SortKey = key;
                SortAscending = ascending;
            });
        }

        /// <summary>
        /// The options on offer come from WorkoutFilterModel; the checked ones go into Durations,
        /// Zones and Intensities.
        /// </summary>
        public string[] AvailableDurations { get; } = WorkoutFilterModel.DurationNames;

        public string[] AvailableZones { get; } = WorkoutFilterModel.ZoneNames;

        public string[] AvailableIntensities { get; } = WorkoutFilterModel.IntensityNames;

        public string SortKey { get { return _sortKey; } private set { this.RaiseAndSetIfChanged(ref _sortKey, value); } }

        public bool SortAscending { get { return _sortAscending; } private set { this.RaiseAndSetIfChanged(ref _sortAscending, value); } }

        /// <summary>
        /// The search, the checked options and the sort as the workout caches take them.
        /// </summary>
        public WorkoutFilterModel Filter => new WorkoutFilterModel
        {
            Term = Term,
            Durations = Durations.ToList(),
            Zones = Zones.ToList(),
            Intensities = Intensities.ToList(),
            HasInstructions = HasInstructions,
            SortKey = SortKey,
            SortAscending = SortAscending
        };

        /// <summary>
        /// The filter, now and on every change of the search, the options or the sort.
        /// </summary>
        public IObservable<WorkoutFilterModel> FilterChanged { get; }

        /// <summary>
        /// Holds the checked names. Filter copies each list with ToList, so a snapshot does not
        /// change with later checks.
        /// </summary>
        public IReactiveList<string> Durations { get { return _durations; } private set { this.RaiseAndSetIfChanged(ref _durations, value); } }

        public IReactiveList<string> Zones { get { return _zones; } private set { this.RaiseAndSetIfChanged(ref _zones, value); } }

        public IReactiveList<string> Intensities { get { return _intensities; } private set { this.RaiseAndSetIfChanged(ref _intensities, value); } }

        public bool HasInstructions { get { return _hasInstructions; } set { this.RaiseAndSetIfChanged(ref _hasInstructions, value); } }

        public bool IsFiltering => _isFiltering.Value;

        /// <summary>
        /// Part of Filter and FilterChanged, but not of IsFiltering.
        /// </summary>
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
