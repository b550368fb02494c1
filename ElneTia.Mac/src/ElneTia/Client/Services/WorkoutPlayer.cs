/*
 * Runs one workout on a one-second clock built in the constructor on the main-thread scheduler.
 * Each tick copies the device readings and may start or stop play from pedalling. It then advances
 * the three-second countdown or, while running, records a sample, moves TotalTime and works out
 * the interval, text and target power for the new second. Intervals and texts are copied into new
 * objects, so Extend, UndoExtend and SkipToCooldown can move their bounds without changing the
 * repository's objects. Play only arms the countdown; Start, run by the tick that ends it, sets
 * IsRunning and sends the target to the trainer. Listeners follow progress through the subjects,
 * and SaveAsync or Close end the ride.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Model.V3;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Plays a workout's intervals against the clock, one step a second: counts down, sets the
    /// trainer's target, reads the devices and records what was ridden.
    /// </summary>
    public class WorkoutPlayer : IWorkoutPlayer
    {
        const int CountdownSeconds = 3;
        /// <summary>
        /// Rewinding less than this many seconds after an interval's start goes back to the
        /// previous interval's start instead; see Rewind.
        /// </summary>
        const int RewindGraceSeconds = 5;

        readonly IAccessor _accessor;
        readonly IScheduler _scheduler;
        readonly Member _member;
        readonly List<WorkoutInterval> _intervals;
        readonly List<WorkoutText> _texts;
        readonly IWorkoutRecorder _recorder;
        readonly IDisposable _clock;
        readonly Subject<bool> _isRunningUpdated = new Subject<bool>();
        /// <summary>
        /// Starts at 0 and replays the latest total to late subscribers, unlike the plain subjects
        /// around it, which only pass on later events.
        /// </summary>
        readonly BehaviorSubject<int> _totalTimeUpdated = new BehaviorSubject<int>(0);
        readonly Subject<Unit> _updated = new Subject<Unit>();
        readonly Subject<(WorkoutInterval, WorkoutInterval)> _intervalChanged = new Subject<(WorkoutInterval, WorkoutInterval)>();
        readonly Subject<string> _textShown = new Subject<string>();
        int _intensity = 100;
        /// <summary>
        /// Set by Pause so that pedal-to-resume does not call Play on the next tick while the rider
        /// is still pedalling; cleared when a tick sees no pedalling, or when Start runs.
        /// </summary>
        bool _waitForCoast;

        public WorkoutPlayer(IAccessor accessor, int workoutId)
        {
            _accessor = accessor;
            _scheduler = accessor.Get<ISchedulerProvider>().MainThread;
            _member = accessor.Get<IMemberService>().CurrentMember;
            // Every workout is loaded and filtered in memory; Single throws when no workout, or
            // more than one, has this id.
            Workout = accessor.Get<ICanQueryByLinq<Workout>>().Query().ToList().Single(x => x.Id == workoutId);
            // Ordered by start, which IntervalAt relies on for its first and last matches; the
            // copies are what Extend and SkipToCooldown change.
            _intervals = accessor.Get<ICanQueryByLinq<WorkoutInterval>>().Query().ToList()
                .Where(x => x.WorkoutId == workoutId).OrderBy(x => x.Start)
                .Select(x => new WorkoutInterval { Id = x.Id, WorkoutId = x.WorkoutId, Name = x.Name, Start = x.Start, End = x.End, StartTarget = x.StartTarget, EndTarget = x.EndTarget, Zone = x.Zone })
                .ToList();
            _texts = accessor.Get<ICanQueryByLinq<WorkoutText>>().Query().ToList()
                .Where(x => x.WorkoutId == workoutId).OrderBy(x => x.Start)
                .Select(x => new WorkoutText { Id = x.Id, WorkoutId = x.WorkoutId, Start = x.Start, Duration = x.Duration, Text = x.Text })
                .ToList();
            _recorder = accessor.Get<IWorkoutRecorderFactory>().Create(new WorkoutRecord
            {
                Id = Guid.NewGuid().ToString(),
                MemberId = _member.Id,
                WorkoutId = Workout.Id,
                Name = Workout.Name,
                Ftp = _member.Ftp,
                OriginalFtp = _member.Ftp,
                State = ElneTia.Interfaces.Enum.WorkoutRecordClientState.Finished
            });
            // With no intervals CurrentInterval stays null and TargetAt returns null, so no target
            // power is set.
            CurrentInterval = _intervals.FirstOrDefault();
            TargetPower = TargetAt(0);
            // The clock ticks from construction on, before Play; until the countdown is armed,
            // ticks only read devices, check pedal-to-play and raise Updated. Close disposes it.
            _clock = Observable.Interval(TimeSpan.FromSeconds(1), _scheduler).Subscribe(_ => Tick());
        }

        public IObservable<bool> IsRunningUpdated => _isRunningUpdated;

        public IObservable<int> TotalTimeUpdated => _totalTimeUpdated;

        public IObservable<Unit> Updated => _updated;

        public IObservable<(WorkoutInterval Previous, WorkoutInterval Next)> IntervalChanged => _intervalChanged;

        public IObservable<string> TextShown => _textShown;

        public bool IsRunning { get; private set; }

        public bool IsCountingDown => Countdown > 0;

        public bool IsStarted { get; private set; }

        public bool IsFinished { get; private set; }

        public bool AllowAutoStart { get; set; } = true;

        public Workout Workout { get; }

        public IReadOnlyList<WorkoutInterval> Intervals => _intervals;

        public int TotalTime { get; private set; }

        /// <summary>
        /// Uses the last interval's end, so Extend and SkipToCooldown change the duration through
        /// the interval bounds; the workout's own length is used only when it has no intervals.
        /// </summary>
        public int Duration => _intervals.Count == 0 ? (int) Workout.Duration.TotalSeconds : _intervals.Max(x => x.End);

        public int Countdown { get; private set; }

        public WorkoutInterval CurrentInterval { get; private set; }

        public int IntervalTimeRemaining => CurrentInterval == null ? Duration - TotalTime : CurrentInterval.End - TotalTime;

        public string CurrentText { get; private set; }

        public IntervalSummaryModel LastIntervalSummary { get; private set; }

        /// <summary>
        /// A percent applied to every target: at FTP 250 and intensity 110, a target factor of 0.8
        /// gives round(0.8 * 250 * 110 / 100) = 220. Setting it recomputes the target at once and,
        /// if running, sends it to the trainer.
        /// </summary>
        public int Intensity
        {
            get { return _intensity; }
            set
            {
                _intensity = value;
                SetTarget();
                _updated.OnNext(Unit.Default);
            }
        }

        public int? TargetPower { get; private set; }

        public int? Power { get; private set; }

        public int? HeartRate { get; private set; }

        public int? Cadence { get; private set; }

        public double? Speed { get; private set; }

        public bool CanRewind => IsStarted && !IsFinished && TotalTime > 0;

        /// <summary>
        /// Allows one extension only, and only while the first interval of a workout with at least
        /// two intervals is current.
        /// </summary>
        public bool CanExtend => Extension == 0 && _intervals.Count > 1 && CurrentInterval == _intervals[0];

        public int Extension { get; private set; }

        /// <summary>
        /// Starts the countdown; the clock goes on when it ends.
        /// </summary>
        public void Play()
        {
            // A second Play while running or counting down does not restart the countdown, and a
            // finished ride cannot be played again.
            if (IsRunning || IsCountingDown || IsFinished)
                return;
            Countdown = CountdownSeconds;
            _updated.OnNext(Unit.Default);
        }

        public void Pause()
        {
            // The flag is set before Stop so the next tick's PedalToPlay does not resume a ride
            // the rider paused while still pedalling.
            _waitForCoast = true;
            Stop();
        }

        public void Rewind()
        {
            if (!CanRewind)
                return;
            var index = _intervals.IndexOf(CurrentInterval);
            var to = CurrentInterval == null ? 0 : CurrentInterval.Start;
            // Example: current interval starts at 120 and the previous one at 60; at 123 the jump
            // goes to 60, because 3 is under the grace, while at 130 it goes to 120. In the first
            // interval the index is 0, so it returns to that interval's start.
            if (TotalTime - to < RewindGraceSeconds && index > 0)
                to = _intervals[index - 1].Start;
            TotalTime = to;
            // Samples at or after the new time are dropped, so re-riding those seconds does not
            // leave two samples with the same T.
            _recorder.RewindTo(to);
            CurrentInterval = IntervalAt(to);
            CurrentText = TextAt(to)?.Text;
            SetTarget();
            _totalTimeUpdated.OnNext(TotalTime);
            _updated.OnNext(Unit.Default);
        }

        public void Extend(int seconds)
        {
            if (!CanExtend)
                return;
            Shift(seconds);
            Extension = seconds;
            _updated.OnNext(Unit.Default);
        }

        public void UndoExtend()
        {
            if (Extension == 0)
                return;
            // Shift with the negative amount moves the warm-up end and everything after it back by
            // the same seconds.
            Shift(-Extension);
            Extension = 0;
            _updated.OnNext(Unit.Default);
        }

        /// <summary>
        /// Builds a new list on each read, with each sample's power cast to int.
        /// </summary>
        public IReadOnlyList<int> PowerSamples => _recorder.Points.Select(p => (int) p.Power).ToList();

        public void SkipToCooldown()
        {
            // The last interval is taken as the cool-down. Example: at TotalTime 400 with a
            // cool-down from 600 to 900, intervals not yet started are removed, the one in
            // progress now ends at 400, and the cool-down becomes 400 to 700.
            var cooldown = _intervals.Last();
            // Length is taken first because the loop below also cuts the cool-down's own end to
            // TotalTime.
            var length = cooldown.End - cooldown.Start;
            _intervals.RemoveAll(x => x != cooldown && x.Start >= TotalTime);
            foreach (var interval in _intervals.Where(x => x.End > TotalTime))
                interval.End = TotalTime;
            cooldown.Start = TotalTime;
            cooldown.End = TotalTime + length;
            // Texts not yet started are dropped; one already showing keeps its duration.
            _texts.RemoveAll(x => x.Start >= TotalTime);
            CurrentInterval = cooldown;
            SetTarget();
            _updated.OnNext(Unit.Default);
        }

        public Task SaveAsync()
        {
            Stop();
            // The record's duration is the seconds ridden, not the workout's planned length.
            _recorder.Record.Duration = TimeSpan.FromSeconds(TotalTime);
            return _accessor.Get<IWorkoutRecordService>().SaveAsync(_recorder.Record, _recorder.Points);
        }

        /// <summary>
        /// The ride was saved or discarded: the recorder's kept copy goes.
        /// </summary>
        public void Close()
        {
            Stop();
            // After this no more ticks run, so the player cannot be played again.
            _clock.Dispose();
            _recorder.Remove();
        }

        /// <summary>
        /// The warm-up's end and everything after it move by that many seconds.
        /// </summary>
        void Shift(int seconds)
        {
            // The old warm-up end is kept so only texts from that boundary on move. Example:
            // warm-up 0 to 300 and Shift(60) give a warm-up of 0 to 360, and later intervals and
            // texts at or after 300 start 60 seconds later.
            var end = _intervals[0].End;
            _intervals[0].End += seconds;
            foreach (var interval in _intervals.Skip(1))
            {
                interval.Start += seconds;
                interval.End += seconds;
            }
            foreach (var text in _texts.Where(x => x.Start >= end))
                text.Start += seconds;
        }

        void Stop()
        {
            // IsRunningUpdated fires only on a change from running to stopped; Updated always
            // fires, also when only a countdown is cancelled.
            var wasRunning = IsRunning;
            Countdown = 0;
            IsRunning = false;
            if (wasRunning)
                _isRunningUpdated.OnNext(false);
            _updated.OnNext(Unit.Default);
        }

        void Tick()
        {
            var devices = _accessor.Get<IDeviceService>();
            Power = devices.Power;
            HeartRate = devices.HeartRate;
            Cadence = devices.Cadence;
            Speed = devices.Speed;
            // A missing reading counts as zero. Because && binds before ||, on a ramp test not
            // pedalling always reaches PedalToPlay, so coasting stops the ride even without
            // pedal-to-resume.
            var pedalling = (Cadence ?? 0) > 0 || (Power ?? 0) > 0;
            // With no power or cadence to read, pedal-to-resume can't tell pedalling from coasting.
            if (_member.PedalToResume && (Power != null || Cadence != null) || Workout.IsRampTest && !pedalling)
                PedalToPlay(pedalling);
            if (IsCountingDown)
            {
                // The countdown goes 3, 2, 1, 0 over three ticks; Start runs in the tick that
                // reaches 0, and Step first runs on the tick after.
                if (--Countdown == 0)
                    Start();
            }
            else if (IsRunning)
            {
                Step();
            }
            _updated.OnNext(Unit.Default);
        }

        void PedalToPlay(bool pedalling)
        {
            if (!pedalling)
            {
                // Coasting clears the pause flag, so pedalling again after a pause can resume
                // play.
                _waitForCoast = false;
                if (IsRunning)
                    Stop();
            }
            else if (!IsRunning && !IsCountingDown && !_waitForCoast && AllowAutoStart && !IsFinished)
            {
                // Auto-start goes through Play, so it also counts down first.
                Play();
            }
        }

        void Start()
        {
            // Only the first start stamps the start time, picks the power source and raises the
            // first interval and text; a resume after a pause skips this.
            if (!IsStarted)
            {
                IsStarted = true;
                _recorder.Record.Started = _scheduler.Now.UtcDateTime;
                // Trainer when any connected device is a trainer, otherwise Power Meter.
                _recorder.Record.PowerSource = _accessor.Get<IDeviceService>().Devices.Any(d => d.IsTrainer && d.IsConnected) ? "Trainer" : "Power Meter";
                Enter(null, CurrentInterval);
                ShowText(TextAt(0));
            }
            IsRunning = true;
            _waitForCoast = false;
            // IsRunning is set before SetTarget so the target is sent to the trainer.
            SetTarget();
            _isRunningUpdated.OnNext(true);
        }

        /// <summary>
        /// One second ridden: it is recorded, then the clock moves on.
        /// </summary>
        void Step()
        {
            // The sample is for the second just ridden: it carries the time before the increment
            // and the target in force during that second.
            _recorder.Add(new WorkoutRecordPointModel
            {
                T = TotalTime,
                Power = Power ?? 0,
                HeartRate = HeartRate ?? 0,
                Cadence = Cadence ?? 0,
                Speed = Speed ?? 0,
                Target = TargetPower ?? 0
            });
            TotalTime++;
            _totalTimeUpdated.OnNext(TotalTime);
            // Example: with Duration 1800, the sample with T 1799 is the last one, and the ride
            // finishes without raising an interval change.
            if (TotalTime >= Duration)
            {
                IsFinished = true;
                Stop();
                return;
            }
            var interval = IntervalAt(TotalTime);
            if (interval != CurrentInterval)
            {
                var previous = CurrentInterval;
                CurrentInterval = interval;
                // Summarizes the interval just left from its recorded samples; null when none fall
                // inside its bounds.
                LastIntervalSummary = Summarize(previous);
                Enter(previous, interval);
            }
            // A text is raised only at its first second; after that CurrentText is left as it is,
            // and it is cleared once no text covers the second.
            var text = TextAt(TotalTime);
            if (text == null)
                CurrentText = null;
            else if (text.Start == TotalTime)
                ShowText(text);
            SetTarget();
        }

        void Enter(WorkoutInterval previous, WorkoutInterval next)
        {
            // With no intervals, next is null and nothing is raised.
            if (next != null)
                _intervalChanged.OnNext((previous, next));
        }

        void ShowText(WorkoutText text)
        {
            if (text == null)
                return;
            CurrentText = text.Text;
            _textShown.OnNext(text.Text);
        }

        void SetTarget()
        {
            TargetPower = TargetAt(TotalTime);
            if (IsRunning)
                _accessor.Get<ITrainerService>().SetTargetPower(TargetPower);
        }

        int? TargetAt(int second)
        {
            var interval = IntervalAt(second);
            if (interval == null)
                return null;
            // The interval's value at this second is multiplied by the member's FTP and by
            // Intensity as a percent, then rounded; for example 0.75 at FTP 200 and intensity 100
            // gives 150.
            return (int) Math.Round(interval.TargetAt(second) * _member.Ftp * Intensity / 100.0);
        }

        WorkoutInterval IntervalAt(int second) =>
            _intervals.FirstOrDefault(x => x.Start <= second && second < x.End) ?? _intervals.LastOrDefault(x => x.Start <= second);

        /// <summary>
        /// When texts overlap, the one with the latest start wins.
        /// </summary>
        WorkoutText TextAt(int second) => _texts.LastOrDefault(x => x.Start <= second && second < x.Start + x.Duration);

        IntervalSummaryModel Summarize(WorkoutInterval interval)
        {
            if (interval == null)
                return null;
            // Samples are chosen by T within the interval's current bounds, so Duration is the
            // number of seconds recorded, not End minus Start.
            var points = _recorder.Points.Where(p => p.T >= interval.Start && p.T < interval.End).ToList();
            if (points.Count == 0)
                return null;
            return new IntervalSummaryModel
            {
                Name = interval.Name,
                Duration = TimeSpan.FromSeconds(points.Count),
                AveragePower = (int) Math.Round(points.Average(p => p.Power)),
                TargetPower = (int) Math.Round(points.Average(p => p.Target)),
                HeartRate = (int) Math.Round(points.Average(p => p.HeartRate)),
                Cadence = (int) Math.Round(points.Average(p => p.Cadence))
            };
        }
    }
}
