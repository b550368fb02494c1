using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Extensions;
using ElneTia.Interfaces;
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
        readonly ObservableAsPropertyHelper<string> _totalTimeFormatted;
        readonly ObservableAsPropertyHelper<bool> _isFullMode;
        readonly ObservableAsPropertyHelper<string> _pedalToPlayLabelText;
        readonly ObservableAsPropertyHelper<bool> _isRampTestOverlayVisible;

        public RideViewModel(IAccessor accessor) : base(accessor)
        {
            // Close passes on whether the close was programmatic; the main window closes the ride.
            Close = ReactiveCommand.Create<bool, bool>(isProgrammatic => isProgrammatic);

            OpenExtendIntervalOptionsCommand = ReactiveCommand.Create(() => { ShowExtendIntervalOptions = true; });
            DismissExtendIntervalCommand = ReactiveCommand.Create(() => { ShowExtendIntervalOptions = false; });

            // These act on the workout player, the member's settings or the device screens, and
            // come with the ride issue.
            PlayPause = ReactiveCommand.Create<bool>(_ => throw new NotImplementedException("Playing and pausing need the workout player."));
            EndWorkout = ReactiveCommand.Create(() => throw new NotImplementedException("Ending the workout needs the workout player."));
            FinishRampTest = ReactiveCommand.Create(() => throw new NotImplementedException("Finishing the ramp test needs the workout player."));
            Rewind = ReactiveCommand.Create(() => throw new NotImplementedException("Rewinding needs the workout player."));
            ExtendIntervalCommand = ReactiveCommand.Create<int>(minutes => throw new NotImplementedException("Extending an interval needs the workout player."));
            UndoExtendIntervalCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Undoing an extension needs the workout player."));
            PersistStatsPanelHeight = ReactiveCommand.Create(() => throw new NotImplementedException("Storing the panel height needs the settings service."));
            NavigateToDevices = ReactiveCommand.Create(() => throw new NotImplementedException("Opening the devices during a ride needs the ride service."));
            ChangeVideo = ReactiveCommand.Create(() => throw new NotImplementedException("Choosing another video needs the ride service."));
            NotifyDurationMismatch = ReactiveCommand.Create<TimeSpan>(duration => throw new NotImplementedException("The duration notice needs the ride service."));

            _totalTimeFormatted = this.WhenAnyValue(x => x.TotalTime)
                .Select(t => t.ToString(t.TotalHours >= 1 ? @"h\:mm\:ss" : @"mm\:ss"))
                .ToProperty(this, x => x.TotalTimeFormatted)
                .RegisterWith(this);

            _isFullMode = this.WhenAnyValue(x => x.Mode)
                .Select(mode => mode == RideViewMode.Full)
                .ToProperty(this, x => x.IsFullMode)
                .RegisterWith(this);

            _pedalToPlayLabelText = this.WhenAnyValue(x => x.State)
                .Select(state => state == PlayerState.Playing ? "or Coast to Pause" : "or Pedal to Play")
                .ToProperty(this, x => x.PedalToPlayLabelText)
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

        public void SetMode(RideViewMode mode)
        {
            Mode = mode;
        }

        #endregion

        #region Parts

        public PowerViewModel PowerViewModel { get; } = new PowerViewModel();

        public TextViewModel TextViewModel { get; } = new TextViewModel();

        public PlotViewModel PlotViewModel { get; } = new PlotViewModel();

        public PlotViewModel PlotViewModelLeft { get; } = new PlotViewModel();

        public PlotViewModel PlotViewModelRight { get; } = new PlotViewModel();

        public RideLastIntervalSummaryViewModel LastIntervalSummaryViewModel { get; } = new RideLastIntervalSummaryViewModel();

        #endregion

        #region Formed from other properties

        public string TotalTimeFormatted => _totalTimeFormatted.Value;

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

        float _rideStatsPanelHeight;

        public float RideStatsPanelHeight
        {
            get { return _rideStatsPanelHeight; }
            set { this.RaiseAndSetIfChanged(ref _rideStatsPanelHeight, value); }
        }

        #endregion

        #region Intensity and trainer control

        int _intensity;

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

        public bool IsRampTestMainEffortFinished
        {
            get { return _isRampTestMainEffortFinished; }
            set { this.RaiseAndSetIfChanged(ref _isRampTestMainEffortFinished, value); }
        }

        bool _isInRampTestCooldown;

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

        public bool ShowExtendIntervalButton
        {
            get { return _showExtendIntervalButton; }
            set { this.RaiseAndSetIfChanged(ref _showExtendIntervalButton, value); }
        }

        bool _showExtendIntervalOptions;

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
