/*
 * Edits the current member's ride and sound settings through bindable properties: Load copies the
 * member's values in at construction and again on Cancel, and Save writes them back and saves them
 * through the member service. The volume selector's enabled flag is not stored but derived
 * reactively from the interval, text-shown and text-sound switches. Each property setter raises a
 * change notice only when the new value differs from the old one.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Desktop;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The app settings page. The sound volume can be chosen while any sound is on; it shows from 0 to
    /// 100 and is kept on the member from 0 to 1.
    /// </summary>
    public class SettingsViewModel : ViewModel
    {
        public SettingsViewModel(IAccessor accessor) : base(accessor)
        {
            // True when interval sounds are on, or when workout text is both shown and voiced; &&
            // binds tighter than ||, so interval=false, textShown=true, textSound=false gives
            // false.
            _isWorkoutSoundVolumeSelectorEnabled = this
                .WhenAnyValue(x => x.IsIntervalSoundEnabled, x => x.IsWorkoutTextShown, x => x.IsWorkoutTextSoundEnabled,
                    (interval, textShown, textSound) => interval || textShown && textSound)
                .ToProperty(this, x => x.IsWorkoutSoundVolumeSelectorEnabled);
            _isWorkoutSoundVolumeSelectorEnabled.RegisterWith(this);

            // Runs before the commands are created; with no current member the properties keep
            // their defaults of zero and false.
            Load();
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                var memberService = Accessor.Get<IMemberService>();
                var member = memberService.CurrentMember;
                member.PowerSmoothingSeconds = PowerSmoothingPeriod;
                member.ShowWorkoutText = IsWorkoutTextShown;
                member.WorkoutTextSounds = IsWorkoutTextSoundEnabled;
                member.PedalToResume = IsCadenceTriggeringPermitted;
                member.IntervalSounds = IsIntervalSoundEnabled;
                // The slider's 0–100 integer becomes the member's 0–1 fraction, e.g. 75 → 0.75;
                // dividing by 100.0 keeps this from being integer division.
                member.IntervalBeepVolume = IntervalBeepVolume / 100.0;
                await memberService.SaveAsync(member);
            });
            // Cancel just reloads from the member, discarding any unsaved edits held in the
            // properties.
            Cancel = ReactiveCommand.Create(Load);
        }

        /// <summary>
        /// Shows the signed-in member's settings.
        /// </summary>
        void Load()
        {
            var member = Accessor.Get<IMemberService>().CurrentMember;
            // Covers the case where no member is signed in yet.
            if (member == null)
            {
                return;
            }
            PowerSmoothingPeriod = member.PowerSmoothingSeconds;
            IsWorkoutTextShown = member.ShowWorkoutText;
            IsWorkoutTextSoundEnabled = member.WorkoutTextSounds;
            IsCadenceTriggeringPermitted = member.PedalToResume;
            IsIntervalSoundEnabled = member.IntervalSounds;
            // Math.Round rounds half to even by default, so a stored 0.625 gives 62.5 and becomes
            // 62, not 63.
            IntervalBeepVolume = (int) Math.Round(member.IntervalBeepVolume * 100);
        }

        int _powerSmoothingPeriod;

        public int PowerSmoothingPeriod
        {
            get { return _powerSmoothingPeriod; }
            set { this.RaiseAndSetIfChanged(ref _powerSmoothingPeriod, value); }
        }

        bool _isWorkoutTextShown;

        public bool IsWorkoutTextShown
        {
            get { return _isWorkoutTextShown; }
            set { this.RaiseAndSetIfChanged(ref _isWorkoutTextShown, value); }
        }

        bool _isCadenceTriggeringPermitted;

        public bool IsCadenceTriggeringPermitted
        {
            get { return _isCadenceTriggeringPermitted; }
            set { this.RaiseAndSetIfChanged(ref _isCadenceTriggeringPermitted, value); }
        }

        bool _isIntervalSoundEnabled;

        public bool IsIntervalSoundEnabled
        {
            get { return _isIntervalSoundEnabled; }
            set { this.RaiseAndSetIfChanged(ref _isIntervalSoundEnabled, value); }
        }

        bool _isWorkoutTextSoundEnabled;

        public bool IsWorkoutTextSoundEnabled
        {
            get { return _isWorkoutTextSoundEnabled; }
            set { this.RaiseAndSetIfChanged(ref _isWorkoutTextSoundEnabled, value); }
        }

        int _intervalBeepVolume;

        public int IntervalBeepVolume
        {
            get { return _intervalBeepVolume; }
            set { this.RaiseAndSetIfChanged(ref _intervalBeepVolume, value); }
        }

        readonly ObservableAsPropertyHelper<bool> _isWorkoutSoundVolumeSelectorEnabled;

        /// <summary>
        /// Read-only; its value comes only from the reactive helper built in the constructor.
        /// </summary>
        public bool IsWorkoutSoundVolumeSelectorEnabled => _isWorkoutSoundVolumeSelectorEnabled.Value;

        public string Version => AppVersion.BuildVersion;

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
