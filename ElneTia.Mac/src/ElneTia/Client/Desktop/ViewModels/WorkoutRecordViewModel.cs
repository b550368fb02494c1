/*
 * Presents one workout record's page. When Model is set, Apply copies and formats its values into
 * stored properties. A second subscription checks for a local ride file, and a third reads the
 * record's points asynchronously to build the chart and split intervals. The commands take their
 * availability from Model, the current ride in RideModelCache and the local-file flag _hasFile.
 * Notes editing is tracked by comparing Notes with the model's stored notes, and favourite changes
 * are written back through the member workout service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Interfaces;
using OxyPlot;
using OxyPlot.Series;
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
        /// <summary>
        /// Emits the deleted model after the delete service finishes and the page has been removed;
        /// exposed as Deleted.
        /// </summary>
        readonly Subject<WorkoutRecordModel> _deleted = new Subject<WorkoutRecordModel>();
        /// <summary>
        /// Starts false, is set for each new model from a local file lookup, and becomes true after
        /// Download; hasFile maps it to null while there is no model, so neither Resync nor
        /// Download is enabled then.
        /// </summary>
        readonly BehaviorSubject<bool> _hasFile = new BehaviorSubject<bool>(false);

        public WorkoutRecordViewModel(IAccessor accessor) : base(accessor)
        {
            // A ride's workout can be ridden again, or its ride resumed while it is under way.
            var rideInProgress = this.WhenAnyValue(x => x.Model)
                .CombineLatest(Accessor.Get<RideModelCache>().WhenAnyValue(x => x.Current), (model, ride) => model?.WorkoutId != null && ride?.Player.Workout.Id == model.WorkoutId);
            // Enabled only for an indoor record with a workout whose workout isn't the one now
            // playing; for such a record exactly one of Ride and Resume is enabled, and
            // WorkoutId.Value is reached only after this gate has checked it.
            Ride = ReactiveCommand.Create(() => RideViewModel.Open(Accessor, Model.WorkoutId.Value),
                this.WhenAnyValue(x => x.Model).CombineLatest(rideInProgress, (model, inProgress) => model?.WorkoutId != null && !model.IsOutside && !inProgress));
            // Gates ViewOnline and Delete, which only need some record to be shown.
            var hasModel = this.WhenAnyValue(x => x.Model).Select(model => model != null);
            // A ride is uploaded again only with its ride file here, and downloaded only without one.
            var hasFile = this.WhenAnyValue(x => x.Model).CombineLatest(_hasFile, (model, file) => model == null ? (bool?) null : file);
            // Enabled only when hasFile is true, that is a model is set and its file was found
            // locally or downloaded.
            Resync = ReactiveCommand.CreateFromTask(() => Accessor.Get<IWorkoutRecordModelService>().ResyncAsync(Model), hasFile.Select(x => x == true));
            // The calendar path is "rides/" followed by the record id, e.g. id 42 → "rides/42".
            ViewOnline = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar("rides/" + Model.Id), hasModel);
            Download = ReactiveCommand.CreateFromTask(async () =>
            {
                // If the download throws, the next line is not reached and _hasFile keeps its
                // value, so Download stays enabled.
                await Accessor.Get<IRideDownloadService>().DownloadAsync(Model.Id);
                _hasFile.OnNext(true);
            }, hasFile.Select(x => x == false));
            // rideInProgress is true only when the record has a workout id equal to the playing
            // ride's workout id.
            Resume = ReactiveCommand.Create(() => RideViewModel.Open(Accessor, Model.WorkoutId.Value), rideInProgress);
            // Asks first; on Delete the ride goes, with its panel.
            Delete = ReactiveCommand.Create(() =>
            {
                // The model is captured now, so a change of Model while the confirmation is open
                // doesn't change which record is deleted.
                var model = Model;
                var confirm = Accessor.Get<WorkoutRecordDeletionViewModel>();
                // Take(1) acts on the first confirmation only and then ends the subscription;
                // ObserveOn runs the removal and the Deleted notification on the main thread
                // scheduler.
                confirm.Delete.Take(1)
                    .SelectMany(_ => Observable.FromAsync(() => Accessor.Get<IWorkoutRecordModelService>().DeleteAsync(model)))
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(_ =>
                    {
                        // The page is removed from the modal region before Deleted fires, so
                        // listeners see it already closed.
                        Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, this);
                        _deleted.OnNext(model);
                    });
                // The delete subscription above is in place before the confirmation is shown, so
                // no Delete from it can be missed.
                Accessor.Get<IPresentationEngine>().Show(RegionNames.Notification, confirm);
            }, hasModel);
            SaveNotes = ReactiveCommand.CreateFromTask(async () =>
            {
                // Nothing to store while the notes are as saved.
                if (!IsNotesDirty) return;
                // Model.Notes is changed in place, which doesn't fire the Notes/Model subscription
                // again, so the dirty flag is cleared by hand after the save; if SaveNotesAsync
                // throws, the model holds the new notes but the flag stays true.
                Model.Notes = Notes;
                await Accessor.Get<IWorkoutRecordModelService>().SaveNotesAsync(Model);
                IsNotesDirty = false;
            });
            // Restoring the stored notes lets the dirty subscription find them equal and clear
            // IsNotesDirty.
            CancelNotes = ReactiveCommand.Create(() => { Notes = Model?.Notes; });

            // Runs for every model, null included, so clearing Model resets each shown value.
            this.WhenAnyValue(x => x.Model).Subscribe(Apply).RegisterWith(this);
            // A record has a file when the file service's synchronous Read returns non-null for
            // its id; no model → false.
            this.WhenAnyValue(x => x.Model).Subscribe(model => _hasFile.OnNext(model != null && Accessor.Get<IWorkoutRecordFileService>().Read(model.Id) != null)).RegisterWith(this);
            // Null and empty notes compare equal, e.g. Notes "" against stored null → not dirty.
            this.WhenAnyValue(x => x.Notes, x => x.Model, (notes, model) => (notes ?? "") != (model?.Notes ?? ""))
                .Subscribe(dirty => IsNotesDirty = dirty)
                .RegisterWith(this);
            // The graph and the intervals come from the ride's data.
            this.WhenAnyValue(x => x.Model)
                .Where(model => model != null)
                .Select(model => Observable.FromAsync(() => Accessor.Get<IWorkoutRecordFileReader>().ReadAsync(model.Id)).Select(points => (model, points)))
                .Switch()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x => ApplyData(x.points, x.model.Ftp ?? 0))
                .RegisterWith(this);
            // The star saves the ride's workout as a favourite (or not).
            this.WhenAnyValue(x => x.IsFavorite)
                .Where(favorite => Model?.WorkoutId != null && favorite != Model.IsFavorite)
                .Select(favorite =>
                {
                    // The model is updated before the save, so re-setting the same value is
                    // filtered out by the Where above; Apply loading IsFavorite from the model is
                    // filtered out the same way, and Concat stores the toggles one at a time in
                    // order.
                    Model.IsFavorite = favorite;
                    // Only the workout id and the favourite flag are sent.
                    return Observable.FromAsync(() => Accessor.Get<IMemberWorkoutModelService>().SaveAsync(new WorkoutModel { Id = Model.WorkoutId.Value, IsFavorite = favorite }));
                })
                .Concat()
                .Subscribe()
                .RegisterWith(this);
        }

        void Apply(WorkoutRecordModel model)
        {
            Name = model?.Name;
            // Weekday and month names, day, year and 12-hour time with AM/PM; null without a
            // model.
            DateTimeFormatted = model?.DateTime.ToString("dddd, MMMM d, yyyy h:mm tt");
            IsOutside = model?.IsOutside ?? false;
            IsFavorite = model?.IsFavorite ?? false;
            Notes = model?.Notes;
            // Hours, minutes and seconds, e.g. 1 h 5 min 3 s → "1:05:03".
            DurationFormatted = model?.Duration?.ToString(@"h\:mm\:ss");
            NormalizedPowerFormatted = model?.NormalizedPower?.ToString();
            // "F0" rounds to a whole number, e.g. 87.6 → "88".
            TssFormatted = model?.Tss?.ToString("F0");
            IntensityFactorFormatted = model?.IntensityFactor?.ToString("F2");
            KjFormatted = model?.Kj?.ToString("F0");
            FtpFormatted = model?.Ftp?.ToString();
            PowerSource = model?.PowerSource;
            // The icons follow the ride's workout.
            var workout = model?.WorkoutId == null ? null : Accessor.Get<IModelCache<WorkoutModel>>().Data.FirstOrDefault(x => x.Id == model.WorkoutId);
            // The workout is looked up in the in-memory workout cache; the ride counts as custom
            // if either the record or that workout says so.
            IsCustom = (model?.IsCustom ?? false) || (workout?.IsCustom ?? false);
            // A cached workout with a video publisher marks the ride as a video ride even when the
            // record's own flag is false.
            IsVideo = (model?.IsVideo ?? false) || workout?.VideoPublisherName != null;
            VideoPublisherName = workout?.VideoPublisherName;
            // The record's teams win; the workout's are used only when the record has none.
            Teams = model?.Teams ?? workout?.Teams;
        }

        /// <summary>
        /// Power and target over time, and one interval for each stretch of steady or ramping
        /// target; a jump of more than 2 watts starts the next.
        /// </summary>
        void ApplyData(IList<Model.V3.WorkoutRecordPointModel> points, int ftp)
        {
            // Receives only the latest model's points, because the read is switched to each new
            // model and a late result for an earlier one is dropped; ftp is the record's FTP, or 0
            // when it has none.
            var plot = new PlotModel();
            var power = new LineSeries { Title = "Power" };
            var target = new LineSeries { Title = "Target" };
            // Time T is the x value and the measured power the y value; the target series uses the
            // same x.
            power.Points.AddRange(points.Select(x => new DataPoint(x.T, x.Power)));
            target.Points.AddRange(points.Select(x => new DataPoint(x.T, x.Target)));
            // Target is added before power, so the power line is drawn after it and over it.
            plot.Series.Add(target);
            plot.Series.Add(power);
            // The time axis maximum is set to the number of points.
            PlotViewModel.TimeAbsoluteMaximum = points.Count;
            PlotViewModel.PlotModel = plot;

            var intervals = new ReactiveList<IntervalModel>();
            // Each pass takes one interval beginning at start; end is at least start + 1, so the
            // loop always advances, and no points give an empty list.
            for (var start = 0; start < points.Count;)
            {
                var end = start + 1;
                // Neighbouring targets are compared, e.g. targets 100, 101, 103, 150, 150 differ
                // by 1, 2, 47, 0, giving one interval of three points and one of two; a ramp
                // rising 2 W per point stays one interval however far it climbs.
                while (end < points.Count && Math.Abs(points[end].Target - points[end - 1].Target) <= 2)
                    end++;
                var part = points.Skip(start).Take(end - start).ToList();
                // Normalized power: the fourth-power mean of the 30-second rolling average.
                var rolling = part.Select((x, i) => part.Skip(Math.Max(0, i - 29)).Take(Math.Min(30, i + 1)).Average(y => y.Power)).ToList();
                // The rolling window is up to 30 points ending at each point, shorter at the start
                // (point 5 averages points 0–5); e.g. rolling values 100 and 200 give (mean of 1e8
                // and 1.6e9)^0.25 ≈ 171.
                var np = Math.Pow(rolling.Average(x => Math.Pow(x, 4)), 0.25);
                // With no FTP the intensity is 0, so the interval's TSS is 0 instead of a division
                // by zero.
                var intensity = ftp > 0 ? np / ftp : 0;
                // Names count from 1; each point counts as one second for Duration, kJ is the
                // power sum over 1000, and TSS is seconds × IF² / 36, e.g. 3600 points at IF 1.0 →
                // 100.
                intervals.Add(new IntervalModel
                {
                    Name = "Interval " + (intervals.Count + 1),
                    Duration = TimeSpan.FromSeconds(part.Count).ToString(@"h\:mm\:ss"),
                    NormalizedPower = np.ToString("F0"),
                    Power = part.Average(x => x.Power).ToString("F0"),
                    TargetPower = part[0].Target.ToString("F0"),
                    HeartRate = part.Average(x => x.HeartRate).ToString("F0"),
                    Cadence = part.Average(x => x.Cadence).ToString("F0"),
                    Kj = (part.Sum(x => x.Power) / 1000).ToString("F0"),
                    Tss = (part.Count * intensity * intensity / 36).ToString("F0")
                });
                // The next interval begins at the first point whose target jumped.
                start = end;
            }
            // The whole list is replaced at once, so the view gets one change notification per
            // load.
            Intervals = intervals;
        }

        public ReactiveCommand<Unit, Unit> Ride { get; }

        public ReactiveCommand<Unit, Unit> Resync { get; }

        public ReactiveCommand<Unit, Unit> ViewOnline { get; }

        public ReactiveCommand<Unit, Unit> Download { get; }

        public ReactiveCommand<Unit, Unit> Resume { get; }

        public ReactiveCommand<Unit, Unit> Delete { get; }

        public ReactiveCommand<Unit, Unit> SaveNotes { get; }

        public ReactiveCommand<Unit, Unit> CancelNotes { get; }

        /// <summary>
        /// The ride, once deleted.
        /// </summary>
        public IObservable<WorkoutRecordModel> Deleted => _deleted;

        /// <summary>
        /// The same PlotViewModel instance stays for the page's life; only its PlotModel and axis
        /// maximum are replaced.
        /// </summary>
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
            // Setting this from the view starts the favourite save in the constructor when it
            // differs from the model's flag.
            set { this.RaiseAndSetIfChanged(ref _isFavorite, value); }
        }

        public string Notes
        {
            get { return _notes; }
            // Edits here are compared with the model's notes to drive IsNotesDirty; SaveNotes
            // copies them to the model.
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
            // Filled by Apply from the record's PowerSource.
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
            // Filled by Apply from the cached workout, so null when the record has no workout or
            // it isn't cached.
            set { this.RaiseAndSetIfChanged(ref _videoPublisherName, value); }
        }

        /// <summary>
        /// The ride's intervals; filled with the ride's details.
        /// </summary>
        public ReactiveList<IntervalModel> Intervals
        {
            get { return _intervals; }
            // Replaced as a whole by ApplyData for each model's points.
            set { this.RaiseAndSetIfChanged(ref _intervals, value); }
        }

        public IntervalModel SelectedInterval
        {
            get { return _selectedInterval; }
            set { this.RaiseAndSetIfChanged(ref _selectedInterval, value); }
        }
    }
}
