using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One workout's page: its values, description, goals and chart, and loading it for a ride.
    /// </summary>
    public class WorkoutViewModel : ItemViewModel<WorkoutModel>
    {
        string _name;
        bool _isFavorite;
        string _duration;
        bool _hasPrescribedValues;
        string _tss;
        string _ifFormatted;
        string _rideCount;
        bool _isInProgress;
        List<string> _zones;
        string _description;
        string _goals;
        bool _isRampTest;
        string _videoInstructionLink;
        bool _hasInstructions;
        bool _isTeam;
        bool _isCustom;
        bool _isVideo;
        string _videoPublisherName;
        List<string> _teams;
        DateTime? _scheduled;

        public WorkoutViewModel(IAccessor accessor) : base(accessor)
        {
            Load = ReactiveCommand.Create(() => RideViewModel.Open(Accessor, Model.Id));
            // The star has already written IsFavorite to the model; this stores it, as a list row does.
            Save = ReactiveCommand.CreateFromTask(() => Accessor.Get<IMemberWorkoutModelService>().SaveAsync(Model));
            // Not stored (no connection, say): the star goes back.
            Save.ThrownExceptions.Subscribe(_ => IsFavorite = !IsFavorite).RegisterWith(this);
            // The ramp test video's page reports its clicks only so that they reach the player; there is nothing more to do.
            RampVideoClickedCommand = ReactiveCommand.Create(() => { });

            this.WhenAnyValue(x => x.Model).Subscribe(Apply).RegisterWith(this);
            // "Resume Ride" while this workout's ride is under way.
            this.WhenAnyValue(x => x.Model)
                .CombineLatest(Accessor.Get<Repositories.RideModelCache>().WhenAnyValue(x => x.Current), (model, ride) => model != null && ride?.Player.Workout.Id == model.Id)
                .Subscribe(x => IsInProgress = x)
                .RegisterWith(this);
            // The rest is read from the local database; a failed read leaves the list's values and is logged.
            var readDetails = ReactiveCommand.Create<WorkoutModel>(ApplyDetails);
            readDetails.ThrownExceptions.Subscribe(e => Accessor.Get<IFileLogger>().WriteLine(e.ToString(), nameof(WorkoutViewModel))).RegisterWith(this);
            this.WhenAnyValue(x => x.Model).Where(x => x != null).InvokeCommand(readDetails).RegisterWith(this);
        }

        /// <summary>
        /// Shows the workout's page in the modal region.
        /// </summary>
        internal static void Show(IAccessor accessor, WorkoutModel workout)
        {
            var viewModel = accessor.Get<WorkoutViewModel>();
            viewModel.Model = workout;
            accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, viewModel);
        }

        void Apply(WorkoutModel model)
        {
            Name = model?.Name;
            IsFavorite = model?.IsFavorite ?? false;
            Duration = model == null ? null : model.Duration.ToString(@"h\:mm\:ss");
            Tss = model?.Tss?.ToString("F0");
            IfFormatted = model?.IntensityFactor?.ToString("F2");
            // Zero means none prescribed.
            HasPrescribedValues = model?.Tss > 0 || model?.IntensityFactor > 0;
            RideCount = model?.RideCount.ToString();
            Zones = model?.Zones;
            HasInstructions = model?.HasInstructions ?? false;
            IsCustom = model?.IsCustom ?? false;
            VideoPublisherName = model?.VideoPublisherName;
            IsVideo = !string.IsNullOrEmpty(model?.VideoPublisherName);
            Teams = model?.Teams;
            IsTeam = model?.Teams != null && model.Teams.Any();
        }

        /// <summary>
        /// Description, goals, ramp test and video link from the stored workout; the next date it is
        /// planned on from today, the member's rides of it, and its chart in watts of the member's FTP.
        /// </summary>
        void ApplyDetails(WorkoutModel model)
        {
            var member = Accessor.Get<IMemberService>().CurrentMember;
            var workout = Accessor.Get<ICanQueryByLinq<Workout>>().Query().FirstOrDefault(x => x.Id == model.Id);
            Description = workout?.Description;
            Goals = workout?.Goals;
            VideoInstructionLink = workout?.VideoUrl;
            IsRampTest = workout?.IsRampTest ?? false;
            Scheduled = Accessor.Get<ICanQueryByLinq<PlannedActivity>>().Query().Where(x => x.MemberId == member.Id).ToList()
                .Where(x => x.WorkoutId == model.Id && x.Date >= DateTime.Today)
                .Select(x => (DateTime?) x.Date).OrderBy(x => x).FirstOrDefault();
            RideCount = Accessor.Get<ICanQueryByLinq<WorkoutRecord>>().Query().Where(x => x.MemberId == member.Id).ToList()
                .Count(x => x.WorkoutId == model.Id).ToString();
            var intervals = Accessor.Get<ICanQueryByLinq<WorkoutInterval>>().Query().Where(x => x.WorkoutId == model.Id).ToList()
                .OrderBy(x => x.Start).ToList();
            Tracker.IsHidden = true;
            PlotViewModel.PlotModel = WorkoutPlot.Create(intervals, member.Ftp, Tracker);
        }

        public ReactiveCommand<Unit, Unit> Load { get; }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ICommand RampVideoClickedCommand { get; }

        public PlotViewModel PlotViewModel { get; } = new PlotViewModel();

        public WorkoutTrackerViewModel Tracker { get; } = new WorkoutTrackerViewModel();

        public string Name
        {
            get { return _name; }
            private set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        /// <summary>
        /// Written back by the favourite button; Save stores it.
        /// </summary>
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isFavorite, value);
                if (Model != null)
                    Model.IsFavorite = value;
            }
        }

        public string Duration
        {
            get { return _duration; }
            private set { this.RaiseAndSetIfChanged(ref _duration, value); }
        }

        public bool HasPrescribedValues
        {
            get { return _hasPrescribedValues; }
            private set { this.RaiseAndSetIfChanged(ref _hasPrescribedValues, value); }
        }

        public string Tss
        {
            get { return _tss; }
            private set { this.RaiseAndSetIfChanged(ref _tss, value); }
        }

        public string IfFormatted
        {
            get { return _ifFormatted; }
            private set { this.RaiseAndSetIfChanged(ref _ifFormatted, value); }
        }

        public string RideCount
        {
            get { return _rideCount; }
            private set { this.RaiseAndSetIfChanged(ref _rideCount, value); }
        }

        /// <summary>
        /// Whether a ride of this workout is under way; the ride service sets it.
        /// </summary>
        public bool IsInProgress
        {
            get { return _isInProgress; }
            set { this.RaiseAndSetIfChanged(ref _isInProgress, value); }
        }

        public List<string> Zones
        {
            get { return _zones; }
            private set { this.RaiseAndSetIfChanged(ref _zones, value); }
        }

        /// <summary>
        /// Description, goals, ramp test flag, video link and next scheduled date come with the
        /// workout's details from the repository.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { this.RaiseAndSetIfChanged(ref _description, value); }
        }

        public string Goals
        {
            get { return _goals; }
            set
            {
                this.RaiseAndSetIfChanged(ref _goals, value);
                this.RaisePropertyChanged(nameof(HasGoals));
            }
        }

        public bool HasGoals => !string.IsNullOrWhiteSpace(Goals);

        public bool IsRampTest
        {
            get { return _isRampTest; }
            set { this.RaiseAndSetIfChanged(ref _isRampTest, value); }
        }

        public string VideoInstructionLink
        {
            get { return _videoInstructionLink; }
            set { this.RaiseAndSetIfChanged(ref _videoInstructionLink, value); }
        }

        public DateTime? Scheduled
        {
            get { return _scheduled; }
            set { this.RaiseAndSetIfChanged(ref _scheduled, value); }
        }

        public bool HasInstructions
        {
            get { return _hasInstructions; }
            private set { this.RaiseAndSetIfChanged(ref _hasInstructions, value); }
        }

        public bool IsTeam
        {
            get { return _isTeam; }
            private set { this.RaiseAndSetIfChanged(ref _isTeam, value); }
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

        public string VideoPublisherName
        {
            get { return _videoPublisherName; }
            private set { this.RaiseAndSetIfChanged(ref _videoPublisherName, value); }
        }

        public List<string> Teams
        {
            get { return _teams; }
            private set { this.RaiseAndSetIfChanged(ref _teams, value); }
        }
    }
}
