using System;
using System.IO;
using System.Linq;
using System.Reactive;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Asks for the video file of a video workout before the ride starts, or lets the rider go on
    /// without it.
    /// </summary>
    public class RideVideoSelectViewModel : ViewModel
    {
        public RideVideoSelectViewModel(IAccessor accessor) : base(accessor)
        {
            Close = ReactiveCommand.Create(() => { });
            VisitHelpCenter = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenHelpCenter());
            // Starting the ride, with or without the video, and buying the video go through the
            // ride service, which comes with its own issue.
            SkipVideo = ReactiveCommand.Create(() => throw new NotImplementedException("Starting the ride needs the ride service."));
            UpdateVideoPath = ReactiveCommand.Create<string>(path => throw new NotImplementedException("Starting the ride needs the ride service."));
            PurchaseVideo = ReactiveCommand.Create(() => throw new NotImplementedException("Buying the video needs the ride service."));
        }

        public ReactiveCommand<Unit, Unit> Close { get; }

        public ReactiveCommand<Unit, Unit> SkipVideo { get; }

        public ReactiveCommand<Unit, Unit> PurchaseVideo { get; }

        public ReactiveCommand<Unit, Unit> VisitHelpCenter { get; }

        public ReactiveCommand<string, Unit> UpdateVideoPath { get; }

        /// <summary>
        /// The movie files the player opens.
        /// </summary>
        public string[] SupportedFileExtensions { get; } = { "mp4", "m4v", "mov" };

        /// <summary>
        /// A file is valid when it exists and has one of the supported extensions, in any case.
        /// </summary>
        public bool IsValidFile(string path)
        {
            var extension = Path.GetExtension(path).TrimStart('.');
            return File.Exists(path) && SupportedFileExtensions.Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase));
        }

        string _workoutName;

        public string WorkoutName
        {
            get { return _workoutName; }
            set { this.RaiseAndSetIfChanged(ref _workoutName, value); }
        }

        NSImage _videoLogo;

        public NSImage VideoLogo
        {
            get { return _videoLogo; }
            set { this.RaiseAndSetIfChanged(ref _videoLogo, value); }
        }
    }
}
