/*
 * Turns a WorkoutModel into the display strings and flags that a workout tile binds to,
 * recomputing all of them in Apply whenever Model is set. The favorite star is the only edit. The
 * view flips Model.IsFavorite, Save stores the model through the member workout service, and a
 * failed save flips the flag back. Apply runs after either outcome so the tile matches the model's
 * current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Services;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A workout tile: the workout's values formatted for the list and the calendar.
    /// </summary>
    public class WorkoutItemViewModel : ItemViewModel<WorkoutModel>
    {
        string _name;
        string _duration;
        string _tss;
        string _intensityFactorFormatted;
        bool _hasPrescribedValues;
        string _zonesFormatted;
        string _rideCount;
        bool _hasInstructions;
        bool _isCustom;
        bool _isVideo;
        bool _isTeam;
        string _videoPublisherName;
        List<string> _teams;
        bool _isFavorite;
        IFileId _image;

        public WorkoutItemViewModel(IAccessor accessor) : base(accessor)
        {
            // The row's star has already flipped Model.IsFavorite; this stores it.
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                await Accessor.Get<IMemberWorkoutModelService>().SaveAsync(Model);
                // Reached only when SaveAsync completes without throwing. On a throw, the
                // ThrownExceptions handler below refreshes the tile instead.
                Apply(Model);
            });
            // Not stored (no connection, say): the star goes back.
            Save.ThrownExceptions.Subscribe(_ =>
            {
                // The flag is inverted rather than restored from a copy, so it undoes exactly one
                // flip.
                Model.IsFavorite = !Model.IsFavorite;
                Apply(Model);
            }).RegisterWith(this);

            // WhenAnyValue fires at once with the current Model, which is null at first. Every
            // property therefore starts empty and then follows each new model.
            this.WhenAnyValue(x => x.Model).Subscribe(Apply).RegisterWith(this);
        }

        public ReactiveCommand<Unit, Unit> Save { get; }

        /// <summary>
        /// Every value is derived from model alone and tolerates null: with no model, strings are
        /// null and flags are false.
        /// </summary>
        void Apply(WorkoutModel model)
        {
            Name = model?.Name;
            // The h specifier is the TimeSpan's hours part without padding. For example, 65
            // minutes shows 1:05:00, and a 25-hour span would show 1:00:00.
            Duration = model == null ? null : model.Duration.ToString(@"h\:mm\:ss");
            // F0 rounds to a whole number, for example 72.6 gives 73. A null Tss leaves the text
            // null.
            Tss = model?.Tss?.ToString("F0");
            // Always two decimals, for example 0.8 gives 0.80.
            IntensityFactorFormatted = model?.IntensityFactor?.ToString("F2");
            // True when either value exists, so a workout with only an intensity factor still
            // counts as prescribed.
            HasPrescribedValues = model?.Tss != null || model?.IntensityFactor != null;
            ZonesFormatted = model?.Zones == null ? null : string.Join(", ", model.Zones);
            RideCount = model?.RideCount.ToString();
            HasInstructions = model?.HasInstructions ?? false;
            IsCustom = model?.IsCustom ?? false;
            VideoPublisherName = model?.VideoPublisherName;
            // An empty publisher name counts as not a video, the same as null.
            IsVideo = !string.IsNullOrEmpty(model?.VideoPublisherName);
            Teams = model?.Teams;
            // A non-null but empty team list is not a team workout.
            IsTeam = model?.Teams != null && model.Teams.Any();
            IsFavorite = model?.IsFavorite ?? false;
            Image = model?.Image;
        }

        public string Name { get { return _name; } private set { this.RaiseAndSetIfChanged(ref _name, value); } }

        public string Duration { get { return _duration; } private set { this.RaiseAndSetIfChanged(ref _duration, value); } }

        public string Tss { get { return _tss; } private set { this.RaiseAndSetIfChanged(ref _tss, value); } }

        public string IntensityFactorFormatted { get { return _intensityFactorFormatted; } private set { this.RaiseAndSetIfChanged(ref _intensityFactorFormatted, value); } }

        public bool HasPrescribedValues { get { return _hasPrescribedValues; } private set { this.RaiseAndSetIfChanged(ref _hasPrescribedValues, value); } }

        public string ZonesFormatted { get { return _zonesFormatted; } private set { this.RaiseAndSetIfChanged(ref _zonesFormatted, value); } }

        public string RideCount { get { return _rideCount; } private set { this.RaiseAndSetIfChanged(ref _rideCount, value); } }

        public bool HasInstructions { get { return _hasInstructions; } private set { this.RaiseAndSetIfChanged(ref _hasInstructions, value); } }

        public bool IsCustom { get { return _isCustom; } private set { this.RaiseAndSetIfChanged(ref _isCustom, value); } }

        public bool IsVideo { get { return _isVideo; } private set { this.RaiseAndSetIfChanged(ref _isVideo, value); } }

        public bool IsTeam { get { return _isTeam; } private set { this.RaiseAndSetIfChanged(ref _isTeam, value); } }

        public string VideoPublisherName { get { return _videoPublisherName; } private set { this.RaiseAndSetIfChanged(ref _videoPublisherName, value); } }

        public List<string> Teams { get { return _teams; } private set { this.RaiseAndSetIfChanged(ref _teams, value); } }

        public bool IsFavorite { get { return _isFavorite; } private set { this.RaiseAndSetIfChanged(ref _isFavorite, value); } }

        public IFileId Image { get { return _image; } private set { this.RaiseAndSetIfChanged(ref _image, value); } }
    }
}
