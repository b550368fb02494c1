/*
 * Drives the ride screen for one RideModel. The static Open, Start, Begin and Show decide whether
 * to show, resume or start a ride, ask first for a video when the workout has one, and place a
 * RideViewModel in the ride region. Once Model is set, Load reads the workout's fixed parts and
 * builds its chart. Apply then copies the player's live state into the bound properties after
 * every player update and decides power bar shares, ramp test overlays and when the end card
 * appears. Commands act on Model.Player and then reload or reapply, while trainer settings flow
 * from these properties to the trainer manager.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Services;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The ride on screen in every mode: its state, stats, charts, trainer control, video, ramp
    /// test overlays and interval extension. The ride service keeps the ride's values current and
    /// carries out the commands that act on the workout player.
    /// </summary>
    public class RideViewModel : ItemViewModel<RideModel>
    {
        /// <summary>
        /// These are filled by the pipelines in the constructor, and each is read through its
        /// matching property.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _totalTimeFormatted;
        readonly ObservableAsPropertyHelper<bool> _isFullMode;
        readonly ObservableAsPropertyHelper<string> _pedalToPlayLabelText;
        readonly ObservableAsPropertyHelper<bool> _isRampTestOverlayVisible;

        /// <summary>
        /// The constructor creates the commands first, then the derived properties, the saved panel
        /// height and the trainer bindings. The Model pipeline comes last: for each non-null Model
        /// it calls Load once, then calls Apply on every Updated of that model's player. Switch
        /// drops the previous player's updates when Model changes.
        /// </summary>
        public RideViewModel(IAccessor accessor) : base(accessor)
        {
            // Close passes on whether the close was programmatic; the main window closes the ride.
            Close = ReactiveCommand.Create<bool, bool>(isProgrammatic => isProgrammatic);

            OpenExtendIntervalOptionsCommand = ReactiveCommand.Create(() => { ShowExtendIntervalOptions = true; });
            DismissExtendIntervalCommand = ReactiveCommand.Create(() => { ShowExtendIntervalOptions = false; });

            // The argument is ignored. A running player pauses, and in any other state the player
            // plays.
            PlayPause = ReactiveCommand.Create<bool>(_ =>
            {
                // During the countdown the screen shows Start or Resume, so a click lets it run on.
                var player = Model.Player;
                if (player.IsRunning)
                    player.Pause();
                else
                    player.Play();
            });
            EndWorkout = ReactiveCommand.Create(ShowEndCard);
            // Ends the ramp's main effort: pauses, marks it finished so the cooldown overlay
            // appears, and hands the power samples and Finish to the FTP recommendation. It then
            // jumps the player to cooldown and reloads, since the remaining intervals and chart
            // change.
            FinishRampTest = ReactiveCommand.Create(() =>
            {
                var player = Model.Player;
                // Pausing here keeps IsInRampTestCooldown false until the rider starts again, so
                // the cooldown overlay waits for them.
                player.Pause();
                IsRampTestMainEffortFinished = true;
                Accessor.Get<IFtpRecommendationService>().PresentAfterRide(player.PowerSamples, true, Finish);
                player.SkipToCooldown();
                Load(player);
            });
            Rewind = ReactiveCommand.Create(() =>
            {
                var warning = Accessor.Get<WorkoutDataLossWarningViewModel>();
                // These subscriptions are registered with the warning card, so they go with it.
                warning.Continue.Subscribe(_ => Model.Player.Rewind()).RegisterWith(warning);
                // The rewind button hides while the card asks and shows again once it is answered.
                _rewindAsked = true;
                CanRewind = false;
                // Either answer clears the flag and reapplies, so CanRewind again follows the
                // player.
                warning.Continue.Merge(warning.Cancel).Subscribe(_ => { _rewindAsked = false; Apply(Model.Player); }).RegisterWith(warning);
                Accessor.Get<IPresentationEngine>().Show(RegionNames.RideNotification, warning);
            });
            ExtendIntervalCommand = ReactiveCommand.Create<int>(minutes =>
            {
                ShowExtendIntervalOptions = false;
                // Minutes become seconds, e.g. 5 gives 300. Load then rebuilds the chart for the
                // new duration.
                Model.Player.Extend(minutes * 60);
                Load(Model.Player);
            });
            UndoExtendIntervalCommand = ReactiveCommand.Create(() =>
            {
                Model.Player.UndoExtend();
                // Reloading makes the chart and duration drop the extension again.
                Load(Model.Player);
            });
            // The height is stored as invariant-culture text, matching the parse in the
            // constructor, so e.g. 212.5 reads back the same in any locale.
            PersistStatsPanelHeight = ReactiveCommand.Create(() => NSUserDefaults.StandardUserDefaults.SetString(RideStatsPanelHeight.ToString(CultureInfo.InvariantCulture), StatsPanelHeightKey));
            NavigateToDevices = ReactiveCommand.Create(() =>
            {
                // Execute returns a cold observable, so Subscribe is what makes the close happen.
                // The argument marks the close as programmatic.
                Close.Execute(true).Subscribe();
                var engine = Accessor.Get<IPresentationEngine>();
                // First expects a DevicesViewModel to be in the main region already.
                engine.Show(RegionNames.Main, engine.ItemsInRegion(RegionNames.Main).OfType<DevicesViewModel>().First());
            });
            // The ride waits while another video is chosen, then comes back with it.
            ChangeVideo = ReactiveCommand.Create(() =>
            {
                // The ride pauses during play or countdown so it does not run on while the video
                // is chosen.
                if (Model.Player.IsRunning || Model.Player.IsCountingDown)
                    Model.Player.Pause();
                ShowVideoSelection(Accessor, Model.Player.Workout, path =>
                {
                    // The path is stored on the model too, so Show keeps this video if the ride is
                    // shown again.
                    VideoPath = Model.VideoPath = path;
                    // With no video chosen, the screen leaves Video mode for Full.
                    if (path == null)
                        Mode = RideViewMode.Full;
                    // This puts the ride back in the ride region, which the video picker removes
                    // itself from before calling back.
                    Accessor.Get<IPresentationEngine>().Show(RegionNames.Ride, this);
                });
            });
            NotifyDurationMismatch = ReactiveCommand.Create<TimeSpan>(duration =>
            {
                // TimeAbsoluteMaximum holds the workout's duration in seconds, as set by Load.
                var workoutDuration = TimeSpan.FromSeconds(PlotViewModel.TimeAbsoluteMaximum);
                var prompt = Accessor.Get<PromptViewModel>();
                prompt.Title = "Video Length Mismatch";
                // Both times go through Format, e.g. 3725 s reads 1:02:05 and 185 s reads 3:05.
                prompt.Message = $"The video runs {Format((int) duration.TotalSeconds)} but the workout runs {Format((int) workoutDuration.TotalSeconds)}, so they may not stay in step.";
                prompt.GreenButtonText = "Ride Anyway";
                prompt.GreenClick = ReactiveCommand.Create(() => { });
                prompt.GrayButtonText = "Change Video";
                // The gray button reruns ChangeVideo. The green command does nothing, so the ride
                // simply goes on.
                prompt.GrayClick = ChangeVideo;
                Accessor.Get<IPresentationEngine>().Show(RegionNames.RideNotification, prompt);
            });

            // Under an hour the minutes get two digits (307 s shows as 05:07). From an hour on the
            // format is h:mm:ss (3725 s shows as 1:02:05).
            _totalTimeFormatted = this.WhenAnyValue(x => x.TotalTime)
                .Select(t => t.ToString(t.TotalHours >= 1 ? @"h\:mm\:ss" : @"mm\:ss"))
                .ToProperty(this, x => x.TotalTimeFormatted)
                .RegisterWith(this);

            _isFullMode = this.WhenAnyValue(x => x.Mode)
                .Select(mode => mode == RideViewMode.Full)
                .ToProperty(this, x => x.IsFullMode)
                .RegisterWith(this);

            // While playing, the label says coasting pauses; in any other state it says pedalling
            // plays.
            _pedalToPlayLabelText = this.WhenAnyValue(x => x.State)
                .Select(state => state == PlayerState.Playing ? "or Coast to Pause" : "or Pedal to Play")
                .ToProperty(this, x => x.PedalToPlayLabelText)
                .RegisterWith(this);

            float height;
            // A missing or unparsable saved height leaves both heights at 0. Otherwise the height
            // in use and the one being edited start equal.
            if (float.TryParse(NSUserDefaults.StandardUserDefaults.StringForKey(StatsPanelHeightKey), NumberStyles.Float, CultureInfo.InvariantCulture, out height))
                NewRideStatsPanelHeight = RideStatsPanelHeight = height;

            // The current trainer values are read first. Skip(1) below keeps these initial values
            // from being sent back, so only later edits call SetMode, SetResistance or
            // SetStandardLevel.
            var trainer = Accessor.Get<ITrainerModeManager>();
            SupportedTrainerModes = trainer.SupportedModes;
            CurrentTrainerMode = trainer.Mode;
            CurrentResistanceLevel = trainer.ResistanceLevel;
            CurrentStandardLevel = trainer.StandardLevel;
            this.WhenAnyValue(x => x.CurrentTrainerMode).Skip(1).Subscribe(trainer.SetMode).RegisterWith(this);
            this.WhenAnyValue(x => x.CurrentResistanceLevel).Skip(1).Subscribe(trainer.SetResistance).RegisterWith(this);
            this.WhenAnyValue(x => x.CurrentStandardLevel).Skip(1).Subscribe(trainer.SetStandardLevel).RegisterWith(this);
            // Intensity edits go to the player once a model exists. The value Load copies from the
            // player is also written back, which leaves it unchanged.
            this.WhenAnyValue(x => x.Intensity).Where(_ => Model != null).Subscribe(i => Model.Player.Intensity = i).RegisterWith(this);

            // The numbers follow the player, each second and on each change of its state.
            this.WhenAnyValue(x => x.Model)
                .Where(model => model != null)
                .Do(model => Load(model.Player))
                .Select(model => model.Player.Updated.Select(_ => model.Player))
                .Switch()
                .Subscribe(Apply)
                .RegisterWith(this);

            // The ramp test overlay is shown while any one of its three panels is.
            _isRampTestOverlayVisible = this.WhenAnyValue(
                    x => x.IsRampTestWelcomeOverlayVisible,
                    x => x.IsRampTestCooldownOverlayVisible,
                    x => x.IsRampTestCompleteOverlayVisible,
                    (welcome, cooldown, complete) => welcome || cooldown || complete)
                .ToProperty(this, x => x.IsRampTestOverlayVisible)
                .RegisterWith(this);
        }

        /// <summary>
        /// The user defaults key for the stats panel height, shared by the save command and the
        /// constructor.
        /// </summary>
        const string StatsPanelHeightKey = "RideStatsPanelHeight";

        /// <summary>
        /// Set while the end card is up, so Apply does not open the card again on every update
        /// after the player finishes.
        /// </summary>
        bool _endShown;

        /// <summary>
        /// True while the rewind warning is open. Apply keeps CanRewind false meanwhile.
        /// </summary>
        bool _rewindAsked;

        /// <summary>
        /// Shows the ride of the workout, starting one unless that workout's ride is under way.
        /// </summary>
        internal static void Open(IAccessor accessor, int workoutId)
        {
            var current = accessor.Get<RideModelCache>().Current;
            // The same workout is already under way, finished or not, so its ride is shown as it
            // is. A null current ride never matches.
            if (current?.Player.Workout.Id == workoutId)
            {
                Show(accessor, current);
                return;
            }
            // With no ride, or one not yet started or already finished, a new ride takes its place
            // without asking.
            if (current == null || !current.Player.IsStarted || current.Player.IsFinished)
            {
                Start(accessor, workoutId);
                return;
            }
            // Another ride is under way: resume it, or save and close it and start this one.
            var card = accessor.Get<RideInProgressViewModel>();
            card.ResumeRide = () => Show(accessor, current);
            // The new ride starts after the save whether the save succeeds or fails, back on the
            // main thread.
            card.StartNewRide = () => Observable.FromAsync(current.Player.SaveAsync)
                .ObserveOn(accessor.Get<ISchedulerProvider>().MainThread)
                .Subscribe(_ => Start(accessor, workoutId), _ => Start(accessor, workoutId));
            accessor.Get<IPresentationEngine>().Show(RegionNames.Notification, card);
        }

        /// <summary>
        /// A video workout first asks for its video; the ride starts with the one chosen, or none.
        /// </summary>
        static void Start(IAccessor accessor, int workoutId)
        {
            // All workouts are loaded, and exactly one must have this id, or Single throws.
            var workout = accessor.Get<ICanQueryByLinq<Workout>>().Query().ToList().Single(x => x.Id == workoutId);
            if (workout.IsVideo)
                ShowVideoSelection(accessor, workout, path => Begin(accessor, workoutId, path));
            else
                Begin(accessor, workoutId, null);
        }

        static void Begin(IAccessor accessor, int workoutId, string videoPath)
        {
            // The new ride is read back from RideModelCache.Current after this call, not taken
            // from the call's result.
            accessor.Get<IWorkoutPlayerFactory>().Create(workoutId);
            var model = accessor.Get<RideModelCache>().Current;
            // The video path is set before Show, which reads it to choose Video mode.
            model.VideoPath = videoPath;
            Show(accessor, model);
            // No paired device gives power: the rider pairs one (the ride closes) or rides on without.
            if (!accessor.Get<IDeviceService>().Devices.Any(d => d.ProvidesPower && d.IsConnected))
                accessor.Get<IPresentationEngine>().Show(RegionNames.RideNotification, accessor.Get<NoPowerViewModel>());
        }

        /// <summary>
        /// The ride on screen; shown again, it keeps its video.
        /// </summary>
        internal static void Show(IAccessor accessor, RideModel model)
        {
            var engine = accessor.Get<IPresentationEngine>();
            // Only the first RideViewModel found in the ride region is considered.
            var viewModel = engine.ItemsInRegion(RegionNames.Ride).OfType<RideViewModel>().FirstOrDefault();
            // If this ride is already on screen, nothing changes, so its mode and video stay.
            if (viewModel != null && viewModel.Model == model)
                return;
            if (viewModel != null)
                engine.Remove(RegionNames.Ride, viewModel);
            // A fresh view model is made each time. Its Mode starts as Full, the enum's first
            // value, unless a video path switches it to Video.
            viewModel = accessor.Get<RideViewModel>();
            viewModel.Model = model;
            viewModel.IsVideo = model.Player.Workout.IsVideo;
            viewModel.VideoPath = model.VideoPath;
            if (model.VideoPath != null)
                viewModel.Mode = RideViewMode.Video;
            engine.Show(RegionNames.Ride, viewModel);
        }

        static void ShowVideoSelection(IAccessor accessor, Workout workout, Action<string> startRide)
        {
            var select = accessor.Get<RideVideoSelectViewModel>();
            select.WorkoutName = workout.Name;
            // The logo comes from the publisher whose name matches the workout's, and is null when
            // none does.
            select.VideoLogo = accessor.Get<IVideoPublishers>().All.FirstOrDefault(x => x.Name == workout.VideoPublisher)?.Logo;
            select.VideoUrl = workout.VideoUrl;
            // The picker calls this with the chosen path, or with null to ride without video.
            select.StartRide = startRide;
            accessor.Get<IPresentationEngine>().Show(RegionNames.Ride, select);
        }

        void ShowEndCard()
        {
            var player = Model.Player;
            // The flag is set before anything else, so Apply cannot open the card again while it
            // is up.
            _endShown = true;
            player.Pause();
            var card = Accessor.Get<WorkoutEndViewModel>();
            // The card leaves (and drops what is registered with it) before the ride is saved.
            card.Save.SelectMany(_ => Observable.FromAsync(player.SaveAsync)).Subscribe(_ => Finish(), _ => Finish()).RegisterWith(this);
            card.Discard.Subscribe(_ => Finish()).RegisterWith(card);
            // Cancel on an unfinished ride lets the card appear again when the player finishes; on
            // a finished ride it stays away.
            card.Cancel.Subscribe(_ => _endShown = player.IsFinished).RegisterWith(card);
            Accessor.Get<IPresentationEngine>().Show(RegionNames.RideNotification, card);
        }

        void Finish()
        {
            // Closes the player first, then runs Close marked as programmatic. The Subscribe call
            // is what triggers it.
            Accessor.Get<IRideService>().CloseCurrentPlayer();
            Close.Execute(true).Subscribe();
        }

        void Load(IWorkoutPlayer player)
        {
            // Load reads the fixed parts of the ride, once per model and again after its intervals
            // change. It needs a signed-in member for the pedal setting and the FTP.
            WorkoutName = player.Workout.Name;
            IsRampTest = player.Workout.IsRampTest;
            Intensity = player.Intensity;
            IsChangingIntensityAllowed = true;
            CanPedalToPlay = Accessor.Get<IMemberService>().CurrentMember.PedalToResume;
            // DevicesViewModel is null when no DevicesViewModel is in the main region.
            DevicesViewModel = Accessor.Get<IPresentationEngine>().ItemsInRegion(RegionNames.Main).OfType<DevicesViewModel>().FirstOrDefault();
            // The chart is rebuilt from the player's intervals and the member's FTP, and its time
            // axis ends at the workout's duration.
            PlotViewModel.PlotModel = WorkoutPlot.Create(player.Intervals.ToList(), Accessor.Get<IMemberService>().CurrentMember.Ftp, new WorkoutTrackerViewModel());
            PlotViewModel.TimeAbsoluteMaximum = player.Duration;
            // Load ends with Apply so the live values show at once rather than at the next update.
            Apply(player);
        }

        void Apply(IWorkoutPlayer player)
        {
            // A running player is Playing. Counting down, or not yet started, is Waiting. Started
            // but neither running nor counting down is Stopped.
            State = player.IsRunning ? PlayerState.Playing : player.IsCountingDown ? PlayerState.Waiting : player.IsStarted ? PlayerState.Stopped : PlayerState.Waiting;
            IsRunning = player.IsRunning;
            IsCountingDown = player.IsCountingDown;
            TotalTime = TimeSpan.FromSeconds(player.TotalTime);
            IntervalTimeRemainingFormatted = Format(player.IntervalTimeRemaining);
            CurrentTargetPowerFormatted = player.TargetPower?.ToString() ?? MetricPlaceholders.Dashes;
            CurrentPowerFormatted = player.Power?.ToString() ?? MetricPlaceholders.Dashes;
            CurrentHeartRateFormatted = player.HeartRate?.ToString() ?? MetricPlaceholders.Dashes;
            CurrentCadenceFormatted = player.Cadence?.ToString() ?? MetricPlaceholders.Dashes;
            TextViewModel.Text = player.CurrentText;
            PlotViewModel.TimeAxisPosition = player.TotalTime;
            // CanRewind stays hidden while the rewind warning is open, whatever the player allows.
            CanRewind = player.CanRewind && !_rewindAsked;
            // The summary is assigned only when the player holds a different one.
            if (LastIntervalSummaryViewModel.Data != player.LastIntervalSummary)
                LastIntervalSummaryViewModel.Data = player.LastIntervalSummary;
            // The bar's top is 1.5 times the target, and at least 1. A target of 200 gives 300, so
            // power 240 fills 0.8 and the target mark sits at about 0.67, while power over 300
            // fills the bar. With no target the top is 1, so any power of 1 or more fills the bar.
            var maximum = Math.Max(1, (player.TargetPower ?? 0) * 1.5);
            PowerViewModel.CurrentPercentage = Math.Min(1, (player.Power ?? 0) / maximum);
            PowerViewModel.TargetPercentage = Math.Min(1, (player.TargetPower ?? 0) / maximum);
            ShowExtendIntervalButton = player.CanExtend;
            // The undo shows only while an extension exists and the rider is still in the first
            // interval.
            ShowExtendIntervalUndo = player.Extension > 0 && player.CurrentInterval == player.Intervals.FirstOrDefault();
            ExtendIntervalButtonText = "Extend Warm Up";
            ExtendIntervalOptionsTitleText = "Extend warm up by";
            // E.g. an extension of 120 s reads "+2 Minutes" and one of 60 s reads "+1 Minute".
            ExtendIntervalUndoDurationText = "+" + player.Extension / 60 + (player.Extension == 60 ? " Minute" : " Minutes");
            ExtendIntervalUndoText = "added to Warmup";
            // The cooldown flag is sticky: once the main effort is finished and the player runs,
            // it stays set.
            IsInRampTestCooldown |= IsRampTestMainEffortFinished && player.IsRunning;
            // Welcome shows until the ramp test starts. Complete shows while the test is stopped
            // before the main effort is marked finished and the player is not done. Cooldown shows
            // from FinishRampTest until the rider resumes.
            IsRampTestWelcomeOverlayVisible = IsRampTest && !player.IsStarted;
            IsRampTestCompleteOverlayVisible = IsRampTest && !IsRampTestMainEffortFinished && State == PlayerState.Stopped && !player.IsFinished;
            IsRampTestCooldownOverlayVisible = IsRampTestMainEffortFinished && !IsInRampTestCooldown;
            // The end card shows once per finish, and _endShown blocks repeats.
            if (player.IsFinished && !_endShown)
                ShowEndCard();
        }

        static string Format(int seconds)
        {
            // Negative seconds clamp to zero. Under an hour the minutes have no leading zero, e.g.
            // 65 s gives 1:05.
            var time = TimeSpan.FromSeconds(Math.Max(0, seconds));
            return time.ToString(time.TotalHours >= 1 ? @"h\:mm\:ss" : @"m\:ss");
        }

        #region Commands

        public ReactiveCommand<bool, bool> Close { get; }

        public ReactiveCommand<bool, Unit> PlayPause { get; }

        public ReactiveCommand<Unit, Unit> EndWorkout { get; }

        public ReactiveCommand<Unit, Unit> FinishRampTest { get; }

        public ReactiveCommand<Unit, Unit> Rewind { get; }

        public ReactiveCommand<Unit, Unit> PersistStatsPanelHeight { get; }

        public ReactiveCommand<Unit, Unit> NavigateToDevices { get; }

        public ReactiveCommand<Unit, Unit> ChangeVideo { get; }

        public ReactiveCommand<TimeSpan, Unit> NotifyDurationMismatch { get; }

        public ReactiveCommand<Unit, Unit> OpenExtendIntervalOptionsCommand { get; }

        public ReactiveCommand<Unit, Unit> DismissExtendIntervalCommand { get; }

        public ReactiveCommand<int, Unit> ExtendIntervalCommand { get; }

        public ReactiveCommand<Unit, Unit> UndoExtendIntervalCommand { get; }

        /// <summary>
        /// Sets the screen mode. FullWindow and Window have the same value as Full.
        /// </summary>
        public void SetMode(RideViewMode mode)
        {
            Mode = mode;
        }

        #endregion

        #region Parts

        /// <summary>
        /// These parts are bound by the screen. Apply writes the power bar, the text, the chart
        /// position and the last interval summary.
        /// </summary>
        public PowerViewModel PowerViewModel { get; } = new PowerViewModel();

        public TextViewModel TextViewModel { get; } = new TextViewModel();

        public PlotViewModel PlotViewModel { get; } = new PlotViewModel();

        public PlotViewModel PlotViewModelLeft { get; } = new PlotViewModel();

        public PlotViewModel PlotViewModelRight { get; } = new PlotViewModel();

        public RideLastIntervalSummaryViewModel LastIntervalSummaryViewModel { get; } = new RideLastIntervalSummaryViewModel();

        #endregion

        #region Formed from other properties

        public string TotalTimeFormatted => _totalTimeFormatted.Value;

        /// <summary>
        /// IsFullMode is true for Full and, since they share its value, for FullWindow and Window.
        /// </summary>
        public bool IsFullMode => _isFullMode.Value;

        public string PedalToPlayLabelText => _pedalToPlayLabelText.Value;

        public bool IsRampTestOverlayVisible => _isRampTestOverlayVisible.Value;

        #endregion

        #region The ride and its screen

        PlayerState _state;

        public PlayerState State
        {
            get { return _state; }
            set { this.RaiseAndSetIfChanged(ref _state, value); }
        }

        RideViewMode _mode;

        public RideViewMode Mode
        {
            get { return _mode; }
            set { this.RaiseAndSetIfChanged(ref _mode, value); }
        }

        string _workoutName;

        public string WorkoutName
        {
            get { return _workoutName; }
            set { this.RaiseAndSetIfChanged(ref _workoutName, value); }
        }

        bool _isRunning;

        public bool IsRunning
        {
            get { return _isRunning; }
            set { this.RaiseAndSetIfChanged(ref _isRunning, value); }
        }

        bool _isCountingDown;

        public bool IsCountingDown
        {
            get { return _isCountingDown; }
            set { this.RaiseAndSetIfChanged(ref _isCountingDown, value); }
        }

        TimeSpan _totalTime;

        public TimeSpan TotalTime
        {
            get { return _totalTime; }
            set { this.RaiseAndSetIfChanged(ref _totalTime, value); }
        }

        bool _canPedalToPlay;

        public bool CanPedalToPlay
        {
            get { return _canPedalToPlay; }
            set { this.RaiseAndSetIfChanged(ref _canPedalToPlay, value); }
        }

        bool _canRewind;

        public bool CanRewind
        {
            get { return _canRewind; }
            set { this.RaiseAndSetIfChanged(ref _canRewind, value); }
        }

        #endregion

        #region Ride stats

        string _intervalTimeRemainingFormatted;

        public string IntervalTimeRemainingFormatted
        {
            get { return _intervalTimeRemainingFormatted; }
            set { this.RaiseAndSetIfChanged(ref _intervalTimeRemainingFormatted, value); }
        }

        string _currentTargetPowerFormatted;

        public string CurrentTargetPowerFormatted
        {
            get { return _currentTargetPowerFormatted; }
            set { this.RaiseAndSetIfChanged(ref _currentTargetPowerFormatted, value); }
        }

        string _currentPowerFormatted;

        public string CurrentPowerFormatted
        {
            get { return _currentPowerFormatted; }
            set { this.RaiseAndSetIfChanged(ref _currentPowerFormatted, value); }
        }

        string _currentHeartRateFormatted;

        public string CurrentHeartRateFormatted
        {
            get { return _currentHeartRateFormatted; }
            set { this.RaiseAndSetIfChanged(ref _currentHeartRateFormatted, value); }
        }

        string _currentCadenceFormatted;

        public string CurrentCadenceFormatted
        {
            get { return _currentCadenceFormatted; }
            set { this.RaiseAndSetIfChanged(ref _currentCadenceFormatted, value); }
        }

        float _newRideStatsPanelHeight;

        public float NewRideStatsPanelHeight
        {
            get { return _newRideStatsPanelHeight; }
            set { this.RaiseAndSetIfChanged(ref _newRideStatsPanelHeight, value); }
        }

        /// <summary>
        /// The height in use, which PersistStatsPanelHeight saves. NewRideStatsPanelHeight starts
        /// equal to it.
        /// </summary>
        float _rideStatsPanelHeight;

        public float RideStatsPanelHeight
        {
            get { return _rideStatsPanelHeight; }
            set { this.RaiseAndSetIfChanged(ref _rideStatsPanelHeight, value); }
        }

        #endregion

        #region Intensity and trainer control

        int _intensity;

        /// <summary>
        /// Load copies Intensity from the player, and every change is sent back to the player once
        /// a model exists.
        /// </summary>
        public int Intensity
        {
            get { return _intensity; }
            set { this.RaiseAndSetIfChanged(ref _intensity, value); }
        }

        bool _isChangingIntensityAllowed;

        public bool IsChangingIntensityAllowed
        {
            get { return _isChangingIntensityAllowed; }
            set { this.RaiseAndSetIfChanged(ref _isChangingIntensityAllowed, value); }
        }

        TrainerMode[] _supportedTrainerModes;

        public TrainerMode[] SupportedTrainerModes
        {
            get { return _supportedTrainerModes; }
            set { this.RaiseAndSetIfChanged(ref _supportedTrainerModes, value); }
        }

        TrainerMode _currentTrainerMode;

        /// <summary>
        /// Changes made after construction are sent to the trainer by the constructor's
        /// subscription.
        /// </summary>
        public TrainerMode CurrentTrainerMode
        {
            get { return _currentTrainerMode; }
            set { this.RaiseAndSetIfChanged(ref _currentTrainerMode, value); }
        }

        int _currentResistanceLevel;

        public int CurrentResistanceLevel
        {
            get { return _currentResistanceLevel; }
            set { this.RaiseAndSetIfChanged(ref _currentResistanceLevel, value); }
        }

        StandardLevel _currentStandardLevel;

        public StandardLevel CurrentStandardLevel
        {
            get { return _currentStandardLevel; }
            set { this.RaiseAndSetIfChanged(ref _currentStandardLevel, value); }
        }

        DevicesViewModel _devicesViewModel;

        public DevicesViewModel DevicesViewModel
        {
            get { return _devicesViewModel; }
            set { this.RaiseAndSetIfChanged(ref _devicesViewModel, value); }
        }

        #endregion

        #region Video

        bool _isVideo;

        public bool IsVideo
        {
            get { return _isVideo; }
            set { this.RaiseAndSetIfChanged(ref _isVideo, value); }
        }

        string _videoPath;

        /// <summary>
        /// Show and ChangeVideo keep this equal to Model.VideoPath. Null means the ride has no
        /// video.
        /// </summary>
        public string VideoPath
        {
            get { return _videoPath; }
            set { this.RaiseAndSetIfChanged(ref _videoPath, value); }
        }

        double _videoVolume;

        public double VideoVolume
        {
            get { return _videoVolume; }
            set { this.RaiseAndSetIfChanged(ref _videoVolume, value); }
        }

        bool _isVideoAspectRatioWide;

        public bool IsVideoAspectRatioWide
        {
            get { return _isVideoAspectRatioWide; }
            set { this.RaiseAndSetIfChanged(ref _isVideoAspectRatioWide, value); }
        }

        #endregion

        #region Ramp test

        bool _isRampTest;

        public bool IsRampTest
        {
            get { return _isRampTest; }
            set { this.RaiseAndSetIfChanged(ref _isRampTest, value); }
        }

        bool _isRampTestMainEffortFinished;

        /// <summary>
        /// Set by FinishRampTest. It switches off the complete overlay and allows the cooldown flag
        /// and overlay.
        /// </summary>
        public bool IsRampTestMainEffortFinished
        {
            get { return _isRampTestMainEffortFinished; }
            set { this.RaiseAndSetIfChanged(ref _isRampTestMainEffortFinished, value); }
        }

        bool _isInRampTestCooldown;

        /// <summary>
        /// Apply only ever sets this, through |=, once the player runs after the main effort.
        /// </summary>
        public bool IsInRampTestCooldown
        {
            get { return _isInRampTestCooldown; }
            set { this.RaiseAndSetIfChanged(ref _isInRampTestCooldown, value); }
        }

        bool _isRampTestWelcomeOverlayVisible;

        public bool IsRampTestWelcomeOverlayVisible
        {
            get { return _isRampTestWelcomeOverlayVisible; }
            set { this.RaiseAndSetIfChanged(ref _isRampTestWelcomeOverlayVisible, value); }
        }

        bool _isRampTestCooldownOverlayVisible;

        public bool IsRampTestCooldownOverlayVisible
        {
            get { return _isRampTestCooldownOverlayVisible; }
            set { this.RaiseAndSetIfChanged(ref _isRampTestCooldownOverlayVisible, value); }
        }

        bool _isRampTestCompleteOverlayVisible;

        public bool IsRampTestCompleteOverlayVisible
        {
            get { return _isRampTestCompleteOverlayVisible; }
            set { this.RaiseAndSetIfChanged(ref _isRampTestCompleteOverlayVisible, value); }
        }

        #endregion

        #region Interval extension

        bool _showExtendIntervalButton;

        /// <summary>
        /// Follows the player's CanExtend on every update.
        /// </summary>
        public bool ShowExtendIntervalButton
        {
            get { return _showExtendIntervalButton; }
            set { this.RaiseAndSetIfChanged(ref _showExtendIntervalButton, value); }
        }

        bool _showExtendIntervalOptions;

        /// <summary>
        /// Opened and dismissed by the extend commands. Choosing an extension also closes it.
        /// </summary>
        public bool ShowExtendIntervalOptions
        {
            get { return _showExtendIntervalOptions; }
            set { this.RaiseAndSetIfChanged(ref _showExtendIntervalOptions, value); }
        }

        bool _showExtendIntervalUndo;

        public bool ShowExtendIntervalUndo
        {
            get { return _showExtendIntervalUndo; }
            set { this.RaiseAndSetIfChanged(ref _showExtendIntervalUndo, value); }
        }

        string _extendIntervalButtonText;

        public string ExtendIntervalButtonText
        {
            get { return _extendIntervalButtonText; }
            set { this.RaiseAndSetIfChanged(ref _extendIntervalButtonText, value); }
        }

        string _extendIntervalOptionsTitleText;

        public string ExtendIntervalOptionsTitleText
        {
            get { return _extendIntervalOptionsTitleText; }
            set { this.RaiseAndSetIfChanged(ref _extendIntervalOptionsTitleText, value); }
        }

        string _extendIntervalUndoDurationText;

        public string ExtendIntervalUndoDurationText
        {
            get { return _extendIntervalUndoDurationText; }
            set { this.RaiseAndSetIfChanged(ref _extendIntervalUndoDurationText, value); }
        }

        string _extendIntervalUndoText;

        public string ExtendIntervalUndoText
        {
            get { return _extendIntervalUndoText; }
            set { this.RaiseAndSetIfChanged(ref _extendIntervalUndoText, value); }
        }

        #endregion
    }
}
