/*
 * Shows a ride video on black, with a text overlay and a controls overlay on top and an interval
 * summary panel that slides up from the bottom edge. The video layer lives inside _videoView.
 * Layout sizes that view to fill the bounds when Stretch is on, or else to the largest centred
 * rect with the video's aspect ratio, and then makes the layer fill it. Setting VideoPlayer or
 * Stretch lays out again at once. Show and hide use the bottom constraint made by the
 * IntervalSummaryView setter, so that setter must run first.
 */
using System;
using System.Linq;
using AppKit;
using AVFoundation;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class RideVideoView : View
    {
        #region Fields

        NSLayoutConstraint _intervalSummaryConstraint;
        AVPlayerLayer _videoPlayer;
        RideIntervalSummaryView _intervalSummaryView;
        bool _stretch;

        /// <summary>
        /// Not placed by constraints: LayoutVideo sets its frame directly on every layout pass.
        /// </summary>
        readonly View _videoView = new View { WantsLayer = true };

        #endregion

        #region Constructors

        public RideVideoView()
        {
            BackgroundColor = Colors.Black;

            AddSubview(_videoView);
            AddSubview(TextOverlay);
            AddSubview(ControlsOverlay);

            this.AddConstraints(ControlsOverlay.SameAs(this));
            this.AddConstraints(TextOverlay.SameAs(this));
        }

        #endregion

        #region Properties

        public VideoRideControlOverlayView ControlsOverlay { get; } = new VideoRideControlOverlayView { WantsLayer = true, TranslatesAutoresizingMaskIntoConstraints = false };

        public RideTextOverlay TextOverlay { get; } = new RideTextOverlay { WantsLayer = true, TranslatesAutoresizingMaskIntoConstraints = false };

        public AVPlayerLayer VideoPlayer
        {
            get { return _videoPlayer; }
            // The view takes ownership of each layer it is given. The previous layer is detached
            // and disposed, so callers must not reuse it. Assigning null just clears the video.
            set
            {
                _videoPlayer?.RemoveFromSuperLayer();
                _videoPlayer?.Dispose();

                if ((_videoPlayer = value) != null)
                {
                    // Only Resize is forced here. When Stretch is off, the new layer keeps
                    // whatever gravity it came with until Stretch is set again.
                    if (_stretch)
                        _videoPlayer.VideoGravity = AVLayerVideoGravity.Resize;
                    _videoView.Layer.AddSublayer(_videoPlayer);
                }

                Layout();
            }
        }

        public RideIntervalSummaryView IntervalSummaryView
        {
            get { return _intervalSummaryView; }
            // Requires a non-null view, because the lines after the removal dereference it. The
            // old panel's constraints go away with it when it is removed from this view.
            set
            {
                _intervalSummaryView?.RemoveFromSuperview();
                _intervalSummaryView = value;

                _intervalSummaryView.WantsLayer = true;
                _intervalSummaryView.Hidden = false;
                _intervalSummaryView.TranslatesAutoresizingMaskIntoConstraints = false;

                AddSubview(_intervalSummaryView);

                this.AddConstraints(
                    _intervalSummaryView.WithSameLeft(this),
                    _intervalSummaryView.WithSameRight(this),
                    _intervalSummaryView.Height().EqualTo(RideIntervalSummaryView.DefaultHeight)
                );

                // Pins the panel's top to this view's bottom with constant 0, so it starts just
                // out of sight below the visible area. Single throws unless the helper yields
                // exactly one constraint.
                AddConstraint(_intervalSummaryConstraint = _intervalSummaryView.Top().EqualTo(0).BottomOf(this).ToLayoutConstraints().Single());
            }
        }

        public bool Stretch
        {
            get { return _stretch; }
            set
            {
                _stretch = value;

                if (VideoPlayer != null)
                    VideoPlayer.VideoGravity = _stretch ? AVLayerVideoGravity.Resize : AVLayerVideoGravity.ResizeAspect;

                Layout();
            }
        }

        #endregion

        #region Overrides

        public override void Layout()
        {
            base.Layout();
            LayoutVideo(Bounds);
        }

        #endregion

        /// <summary>
        /// For example, with bounds of 1200 by 600 and no video size yet, the ratio falls back to
        /// 1.5, which is below 2. The width becomes 600 × 1.5 = 900, giving a frame of (150, 0,
        /// 900, 600). With bounds of 800 by 800, the ratio 1.5 is at least 1, so the height becomes
        /// 800 / 1.5 ≈ 533 and the frame is centred at y ≈ 133.
        /// </summary>
        void LayoutVideo(CGRect frame)
        {
            if (!Stretch)
            {
                var b = VideoPlayer?.VideoRect ?? CGRect.Empty;
                double ratio = b != CGRect.Empty
                    // See warning: http://developer.xamarin.com/recipes/cocoa/appkit/avplayerview/playback/play-a-video/
                    ? b.Width / b.Height
                    : 1.5;

                var viewRatio = frame.Width / frame.Height;

                if (ratio < viewRatio)
                    frame = new CGRect((double) (frame.Width - frame.Height * ratio) / 2, 0, frame.Height * ratio, frame.Height);
                else
                    frame = new CGRect(0, (double) (frame.Height - frame.Width / ratio) / 2, frame.Width, frame.Width / ratio);
            }

            _videoView.Frame = frame;

            if (VideoPlayer != null)
                VideoPlayer.Frame = _videoView.Bounds;
        }

        /// <summary>
        /// Disposes the current layer after base disposal, since the setter treats the layer as
        /// owned by this view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            VideoPlayer?.Dispose();
        }

        #region Interval Summary Animation

        /// <summary>
        /// Slides the panel back below the bottom edge over 0.25 s. It is hidden only in the
        /// completion callback, so it stays visible while it moves.
        /// </summary>
        public void HideIntervalSummaryView()
        {
            this.RunDisposableAnimation(context =>
                {
                    context.Duration = 0.25d;
                    ((NSLayoutConstraint) _intervalSummaryConstraint.Animator).Constant = 0;
                },
                () => { IntervalSummaryView.Hidden = true; });
        }

        /// <summary>
        /// The panel is unhidden before the animation so the slide can be seen. A constant of minus
        /// DefaultHeight lifts its top by its full height, bringing it entirely into view.
        /// </summary>
        public void ShowIntervalSummaryView()
        {
            IntervalSummaryView.Hidden = false;

            this.RunDisposableAnimation(context =>
            {
                context.Duration = 0.25d;
                ((NSLayoutConstraint) _intervalSummaryConstraint.Animator).Constant = -RideIntervalSummaryView.DefaultHeight;
            }, null);
        }

        #endregion
    }
}
