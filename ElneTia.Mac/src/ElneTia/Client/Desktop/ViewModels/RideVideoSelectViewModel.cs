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
    /// without it; either leaves the ride region to the ride, which StartRide starts.
    /// </summary>
    public class RideVideoSelectViewModel : ViewModel
    {
        public RideVideoSelectViewModel(IAccessor accessor) : base(accessor)
        {
            Close = ReactiveCommand.Create(() => { });
            VisitHelpCenter = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenHelpCenter());
            SkipVideo = ReactiveCommand.Create(() => Start(null));
            UpdateVideoPath = ReactiveCommand.Create<string>(Start);
            PurchaseVideo = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().Open(VideoUrl));
        }

        void Start(string videoPath)
        {
            VideoPath = videoPath;
            Accessor.Get<IPresentationEngine>().Remove(RegionNames.Ride, this);
            StartRide?.Invoke(videoPath);
        }

        /// <summary>
        /// Starts the ride, with the chosen video file or, given null, without video; set by the ride's owner.
        /// </summary>
        public Action<string> StartRide { get; set; }

        /// <summary>
        /// The video file chosen; null when the ride goes without video.
        /// </summary>
        public string VideoPath { get; private set; }

        /// <summary>
        /// The video's page, where it can be bought.
        /// </summary>
        public string VideoUrl { get; set; }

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
