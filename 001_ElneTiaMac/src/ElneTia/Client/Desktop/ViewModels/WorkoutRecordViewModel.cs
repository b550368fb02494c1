using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One ride's page: its values, notes, chart and intervals, and what can be done with it.
    /// </summary>
    public class WorkoutRecordViewModel : ItemViewModel<WorkoutRecordModel>
    {
        string _name;
        string _dateTimeFormatted;
        bool _isOutside;
        bool _isFavorite;
        string _notes;
        bool _isNotesDirty;
        string _durationFormatted;
        string _normalizedPowerFormatted;
        string _tssFormatted;
        string _intensityFactorFormatted;
        string _kjFormatted;
        string _ftpFormatted;
        string _powerSource;
        bool _isCustom;
        bool _isVideo;
        List<string> _teams;
        string _videoPublisherName;
        ReactiveList<IntervalModel> _intervals;
        IntervalModel _selectedInterval;

        public WorkoutRecordViewModel(IAccessor accessor) : base(accessor)
        {
            // Riding, syncing, downloading, resuming, deleting and storing notes go through the
            // ride service, sync and the workout record repository, which come with their own
            // issues.
            Ride = ReactiveCommand.Create(() => throw new NotImplementedException("Riding a workout needs the ride service."));
            Resync = ReactiveCommand.Create(() => throw new NotImplementedException("Re-syncing a ride needs the synchronization service."));
            ViewOnline = ReactiveCommand.Create(() => throw new NotImplementedException("Viewing a ride online needs the browser service."));
            Download = ReactiveCommand.Create(() => throw new NotImplementedException("Downloading a ride needs the workout record service."));
            Resume = ReactiveCommand.Create(() => throw new NotImplementedException("Resuming a ride needs the ride service."));
            Delete = ReactiveCommand.Create(() => throw new NotImplementedException("Deleting a ride needs the workout record repository."));
            SaveNotes = ReactiveCommand.Create(() =>
            {
                // Nothing to store while the notes are as saved.
                if (!IsNotesDirty) return;
                throw new NotImplementedException("Saving notes needs the workout record repository.");
            });
            CancelNotes = ReactiveCommand.Create(() => { Notes = Model?.Notes; });

            this.WhenAnyValue(x => x.Model).Subscribe(Apply).RegisterWith(this);
            this.WhenAnyValue(x => x.Notes, x => x.Model, (notes, model) => (notes ?? "") != (model?.Notes ?? ""))
                .Subscribe(dirty => IsNotesDirty = dirty)
                .RegisterWith(this);
        }

        void Apply(WorkoutRecordModel model)
        {
            Name = model?.Name;
            DateTimeFormatted = model?.DateTime.ToString("dddd, MMMM d, yyyy h:mm tt");
            IsOutside = model?.IsOutside ?? false;
            Notes = model?.Notes;
            DurationFormatted = model?.Duration?.ToString(@"h\:mm\:ss");
            NormalizedPowerFormatted = model?.NormalizedPower?.ToString();
            TssFormatted = model?.Tss?.ToString("F0");
            IntensityFactorFormatted = model?.IntensityFactor?.ToString("F2");
            KjFormatted = model?.Kj?.ToString("F0");
            FtpFormatted = model?.Ftp?.ToString();
            IsCustom = model?.IsCustom ?? false;
            IsVideo = model?.IsVideo ?? false;
            Teams = model?.Teams;
        }

        public ReactiveCommand<Unit, Unit> Ride { get; }

        public ReactiveCommand<Unit, Unit> Resync { get; }

        public ReactiveCommand<Unit, Unit> ViewOnline { get; }

        public ReactiveCommand<Unit, Unit> Download { get; }

        public ReactiveCommand<Unit, Unit> Resume { get; }

        public ReactiveCommand<Unit, Unit> Delete { get; }

        public ReactiveCommand<Unit, Unit> SaveNotes { get; }

        public ReactiveCommand<Unit, Unit> CancelNotes { get; }

        public PlotViewModel PlotViewModel { get; } = new PlotViewModel();

        public string Name
        {
            get { return _name; }
            private set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        public string DateTimeFormatted
        {
            get { return _dateTimeFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _dateTimeFormatted, value); }
        }

        public bool IsOutside
        {
            get { return _isOutside; }
            private set { this.RaiseAndSetIfChanged(ref _isOutside, value); }
        }

        /// <summary>
        /// Written back by the favourite button; the workout repository stores it.
        /// </summary>
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set { this.RaiseAndSetIfChanged(ref _isFavorite, value); }
        }

        public string Notes
        {
            get { return _notes; }
            set { this.RaiseAndSetIfChanged(ref _notes, value); }
        }

        /// <summary>
        /// True while Notes differs from the notes stored with the ride.
        /// </summary>
        public bool IsNotesDirty
        {
            get { return _isNotesDirty; }
            private set { this.RaiseAndSetIfChanged(ref _isNotesDirty, value); }
        }

        public string DurationFormatted
        {
            get { return _durationFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _durationFormatted, value); }
        }

        public string NormalizedPowerFormatted
        {
            get { return _normalizedPowerFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _normalizedPowerFormatted, value); }
        }

        public string TssFormatted
        {
            get { return _tssFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _tssFormatted, value); }
        }

        public string IntensityFactorFormatted
        {
            get { return _intensityFactorFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _intensityFactorFormatted, value); }
        }

        public string KjFormatted
        {
            get { return _kjFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _kjFormatted, value); }
        }

        public string FtpFormatted
        {
            get { return _ftpFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _ftpFormatted, value); }
        }

        /// <summary>
        /// The device the power came from; set with the ride's details.
        /// </summary>
        public string PowerSource
        {
            get { return _powerSource; }
            set { this.RaiseAndSetIfChanged(ref _powerSource, value); }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            private set { this.RaiseAndSetIfChanged(ref _isCustom, value); }
        }

        public bool IsVideo
        {
            get { return _isVideo; }
            private set { this.RaiseAndSetIfChanged(ref _isVideo, value); }
        }

        public List<string> Teams
        {
            get { return _teams; }
            private set { this.RaiseAndSetIfChanged(ref _teams, value); }
        }

        /// <summary>
        /// Set with the ride's details.
        /// </summary>
        public string VideoPublisherName
        {
            get { return _videoPublisherName; }
            set { this.RaiseAndSetIfChanged(ref _videoPublisherName, value); }
        }

        /// <summary>
        /// The ride's intervals; filled with the ride's details.
        /// </summary>
        public ReactiveList<IntervalModel> Intervals
        {
            get { return _intervals; }
            set { this.RaiseAndSetIfChanged(ref _intervals, value); }
        }

        public IntervalModel SelectedInterval
        {
            get { return _selectedInterval; }
            set { this.RaiseAndSetIfChanged(ref _selectedInterval, value); }
        }
    }
}
