/*
 * Plays the ride's video alongside a ride view model and hosts a child controller that shows
 * interval summaries over it. A new video path builds an AVPlayer and layer, and a registered
 * cleanup action releases them when the path changes or the ride closes. Running and countdown
 * state start, pause and seek the player and switch the overlays. The video's reported duration is
 * compared with the plot's maximum time to flag mismatches. When new summary data arrives, the
 * summary is shown after a short delay and a timer is started with the toggle method as its
 * callback.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using AVFoundation;
using CoreMedia;
using Foundation;
using ReactiveUI;
using ElneTia.Interfaces;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class RideVideoViewController : ViewController<RideVideoView, RideViewModel>
    {
        /// <summary>
        /// Current player; it is null until a video loads and after DisposeOfVideo, which is why
        /// its uses are null-checked.
        /// </summary>
        AVPlayer _player;
        /// <summary>
        /// Cleanup for the loaded video's native objects; non-null means a video is loaded.
        /// </summary>
        IDisposable _playerDisposable;
        /// <summary>
        /// Last duration checked, so repeated duration notifications with the same value are
        /// skipped.
        /// </summary>
        TimeSpan _currentDuration;
        readonly RideIntervalSummaryViewController _intervalSummaryViewController = new RideIntervalSummaryViewController();

        public RideVideoViewController()
        {
            // Ties the child controller's lifetime to this controller.
            _intervalSummaryViewController.RegisterWith(this);
        }

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // The child's view is attached before bindings run, because ToggleIntervalSummary
            // returns early while IntervalSummaryView is null.
            View.IntervalSummaryView = _intervalSummaryViewController.View;

            this.BindCommand(ViewModel, vm => vm.ChangeVideo, vc => vc.View.ControlsOverlay.ChangeVideoButton).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsVideoAspectRatioWide, vc => vc.View.Stretch).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.TextViewModel.Text, vc => vc.View.TextOverlay.Text.StringValue).RegisterWith(this);

            this.WhenAnyObservable(vc => vc.ViewModel.Close)
                .Subscribe(_ =>
                               {
                                   DisposeOfVideo();
                               }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.IsRunning, vc => vc.ViewModel.IsCountingDown)
                .Subscribe(_ =>
                               {
                                   UpdateOverlayVisibility();
                               }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.LastIntervalSummaryViewModel)
                .Subscribe(vm =>
                               {
                                   _intervalSummaryViewController.ViewModel = vm;
                               }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.VideoPath)
                .Where(p => !String.IsNullOrWhiteSpace(p))
                .Subscribe(HandleVideoPathChanged).RegisterWith(this);

            // Volume changes before a player exists are dropped; HandleVideoPathChanged applies
            // the current volume once a player is created.
            this.WhenAnyValue(vc => vc.ViewModel.VideoVolume)
                .Where(_ => _player != null)
                .Subscribe(volume => _player.Volume = (float)volume).RegisterWith(this);

            var hideIntervalSummaryTimer = new IntervalSummaryTimer(ToggleIntervalSummary);
            hideIntervalSummaryTimer.RegisterWith(this);

            // Delay moves the notification off the main thread, so ObserveOn brings it back before
            // touching views and the timer.
            this.ObservableForProperty(vc => vc.ViewModel.LastIntervalSummaryViewModel.Data)
                .Where(d => d.Value != null)
                .Delay(TimeSpan.FromSeconds(0.5))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                               {
                                   hideIntervalSummaryTimer.Start();
                                   ToggleIntervalSummary(true);
                               }).RegisterWith(this);
        }

        private void DisposeOfVideo()
        {
            // Nothing was loaded, or it has already been released.
            if (_playerDisposable == null)
                return;

            Deregister(_playerDisposable, true);
            _playerDisposable = null;
            _player = null;
        }

        private void HandleVideoPathChanged(String path)
        {
            // Any previous player is released before a new one is built, so at most one player is
            // alive.
            DisposeOfVideo();

            if (View != null)
            {
                var video = TryCreateMovie(path);
                if (video == null)
                {
                    // A file that cannot be opened leads straight to the video-change command
                    // instead of leaving an empty player.
                    ViewModel.ChangeVideo.ExecuteCommand();
                    return;
                }
                View.VideoPlayer = video;
            }

            if (_player != null)
            {
                _player.Volume = (float) ViewModel.VideoVolume;
            }
        }

        void CheckVideoDuration(TimeSpan duration)
        {
            // Equal durations return here, so the mismatch is reported at most once per distinct
            // duration value.
            if (_currentDuration == duration)
                return;

            _currentDuration = duration;

            var max = ViewModel.PlotViewModel.TimeAbsoluteMaximum;
            // A 3-second tolerance either side: with a plot maximum of 600 s, a 602 s video
            // passes, while a 640 s video triggers the mismatch notice and pauses a running ride.
            if (_currentDuration.TotalSeconds.IsBetween(max - 3.0, max + 3.0))
                return;

            ViewModel.NotifyDurationMismatch.ExecuteCommand(_currentDuration);

            if (ViewModel.IsRunning)
            {
                ViewModel.PlayPause.ExecuteCommand(false);
            }
        }

        AVPlayerLayer TryCreateMovie(String path)
        {
            try
            {
                var asset = AVAsset.FromUrl(NSUrl.FromFilename(path));
                var playerItem = new AVPlayerItem(asset);
                // Sets the field directly, so _player already points at the new player by the time
                // the layer is returned.
                _player = new AVPlayer(playerItem);
                
                var playerLayer = AVPlayerLayer.FromPlayer(_player);
                // Resize stretches the video to fill the layer for wide aspect rows; ResizeAspect
                // keeps the video's own proportions.
                playerLayer.VideoGravity = ViewModel.IsVideoAspectRatioWide ? AVLayerVideoGravity.Resize : AVLayerVideoGravity.ResizeAspect;

                // Key-value observation of the item's duration, which runs the duration check
                // whenever a new value is reported.
                var durationObserver = playerItem.AddObserver("duration", NSKeyValueObservingOptions.New, _ => CheckVideoDuration(TimeSpan.FromSeconds(playerItem.Duration.Seconds)));
                // The cleanup is kept in _playerDisposable and also registered, so it runs either
                // through DisposeOfVideo or when this controller is torn down.
                Register(_playerDisposable = new DelegateDisposable(() =>
                                                                        {
                                                                            durationObserver.Dispose();
                                                                            asset.Dispose();
                                                                            playerItem.Dispose();
                                                                            _player?.Dispose();
                                                                            playerLayer.Dispose();
                                                                        }));
                return playerLayer;
            }
            catch(Exception e)
            {
                // On any failure the path, message and stack trace are logged under the video
                // category, and null tells the caller to ask for another video.
                ViewModel.Logger.WriteLine(String.Format("Failed to load video with path {0}", path), "Video");
                ViewModel.Logger.WriteLine(e.Message, "Video");
                ViewModel.Logger.WriteLine(e.StackTrace, "Video");
                return null;
            }

        }

        void ToggleIntervalSummary(bool show)
        {
            try
            {
                // The method can be called by the timer or by the delayed subscription after the
                // view or video has gone, so missing pieces simply make it do nothing.
                if (ViewModel == null || View?.VideoPlayer == null || View?.IntervalSummaryView == null)
                    return;

                if (!show)
                {
                    View.HideIntervalSummaryView();
                }
                else
                {
                    // Refreshed before showing, so the summary displays the latest data.
                    _intervalSummaryViewController.Refresh();
                    View.ShowIntervalSummaryView();
                }
            }
            catch(ObjectDisposedException)
            {
                //no need to catch this
            }
        }

        void UpdateOverlayVisibility()
        {
            try
            {
                if (ViewModel.IsRunning)
                {
                    _player?.Play();
                    // CMTime is built with a timescale of 1000, so the latest total time value is
                    // read as seconds; 75 becomes 75000/1000, a seek to 75 s, keeping the video
                    // aligned with ride time.
                    _player?.Seek(new CMTime(ViewModel.Model.Player.TotalTimeUpdated.Latest().First() * 1000L, 1000));

                    View.ControlsOverlay.Hidden = true;
                    View.TextOverlay.Text.Hidden = true;
                }
                else if(ViewModel.IsCountingDown)
                {
                    // During the countdown the video stays paused with the text overlay visible
                    // and the controls hidden; when neither running nor counting down, both
                    // overlays are shown.
                    _player?.Pause();
                    View.ControlsOverlay.Hidden = true;
                    View.TextOverlay.Text.Hidden = false;
                }
                else
                {
                    _player?.Pause();
                    View.ControlsOverlay.Hidden = false;
                    View.TextOverlay.Text.Hidden = false;
                }
            }
            catch(ObjectDisposedException)
            {
                //no need to catch this
            }
            
        }
    }
}
