/*
 * Hosts the ride screen: the title bar on top and the control bar at the bottom stay in place,
 * while the area between them is rebuilt whenever Mode changes. Full mode puts the full view
 * between title and controls. Minimal and Video show the minimal strip above the controls, and
 * Video adds the video view between the title and that strip. The title's height constraint is
 * kept so the mode can shrink it, and clicks reaching the shell are passed on to the control bar's
 * pop-up controls.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using OxyPlot.Xamarin.Mac;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class RideShellView : View
    {
        /// <summary>
        /// Kept so OnModeChanged can switch the title height between 22 and 44 without replacing
        /// the constraint.
        /// </summary>
        private readonly NSLayoutConstraint _titleConstraint;
        private RideViewMode _mode;

        public RideTitleView TitleView { get; } = new RideTitleView { TranslatesAutoresizingMaskIntoConstraints = false };
        public RideControlViewController ControlViewController { get; } = new RideControlViewController { View = { TranslatesAutoresizingMaskIntoConstraints = false } };
        /// <summary>
        /// The minimal strip starts hidden, and OnModeChanged then sets Hidden from the current
        /// mode.
        /// </summary>
        public RideMinimalViewController MinimalViewController { get; } = new RideMinimalViewController { View = { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false } };
        public RideFullViewController FullViewController { get; } = new RideFullViewController { View = { TranslatesAutoresizingMaskIntoConstraints = false } };
        public RideVideoViewController VideoViewController { get; } = new RideVideoViewController { View = { TranslatesAutoresizingMaskIntoConstraints = false } };


        public RideShellView()
        {
            Register(ControlViewController, FullViewController, MinimalViewController, VideoViewController);

            BackgroundColor = Colors.Black;

            AddSubview(TitleView);
            AddSubview(ControlView);

            this.AddConstraints(
                    TitleView.WithSameLeft(this),
                    TitleView.WithSameTop(this),
                    TitleView.WithSameRight(this)
                );

            // Single() expects the height expression to yield exactly one constraint, which is
            // both added here and stored for later changes.
            AddConstraint(_titleConstraint = TitleView.Height().EqualTo(44).ToLayoutConstraints().Single());

            this.AddConstraints(
                ControlView.WithSameLeft(this),
                ControlView.WithSameRight(this),
                ControlView.WithSameBottom(this)
                );

            // The Mode setter reacts only to a different value, so the layout for the initial mode
            // is built here, once the title and control views exist as anchors.
            OnModeChanged();
        }

        public RideControlView ControlView { get { return ControlViewController.View; } }
        public RideFullView FullView { get { return FullViewController.View; } }
        public RideMinimalView MinimalView { get { return MinimalViewController.View; } }
        public RideVideoView VideoView { get { return VideoViewController.View; } }

        public RideViewMode Mode
        {
            get { return _mode; }
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    OnModeChanged();
                }
            }
        }

        void AddFullView()
        {
            AddSubview(FullView);

            this.AddConstraints(
                FullView.WithSameLeft(this),
                FullView.Below(TitleView),
                FullView.WithSameRight(this),
                FullView.Above(ControlView)
                );
        }

        /// <summary>
        /// There is no top constraint: the strip sits on the control bar and takes its height from
        /// its 92-point intrinsic size.
        /// </summary>
        void AddMinimalView()
        {
            AddSubview(MinimalView);

            this.AddConstraints(
                MinimalView.WithSameLeft(this),
                MinimalView.WithSameRight(this),
                MinimalView.Above(ControlView)
            );
        }

        /// <summary>
        /// Anchored below the title and above the minimal strip, so it must be added after
        /// AddMinimalView; OnModeChanged ensures this because Video is not Full.
        /// </summary>
        void AddVideoView()
        {
            AddSubview(VideoView);

            this.AddConstraints(
                VideoView.WithSameLeft(this),
                VideoView.Below(TitleView),
                VideoView.WithSameRight(this),
                VideoView.Above(MinimalView)
            );
        }

        /// <summary>
        /// Video removes the full view, adds the minimal strip, then adds the video view. Full
        /// removes the minimal strip, adds the full view and removes the video view.
        /// RemoveFromSuperview also drops the constraints linking a view to this one, so each Add
        /// call pins its view afresh.
        /// </summary>
        void OnModeChanged()
        {
            // The control bar is given the new mode before any view is swapped.
            var mode = ControlView.Mode = Mode;

            if (mode == RideViewMode.Full)
            {
                MinimalView.RemoveFromSuperview();
                AddFullView();
            }
            else
            {
                FullView.RemoveFromSuperview();
                AddMinimalView();
            }

            if (mode == RideViewMode.Video)
            {
                AddVideoView();
            }
            else
            {
                VideoView.RemoveFromSuperview();
            }

            TitleView.IsSlim = mode == RideViewMode.Minimal;
            MinimalView.Hidden = mode == RideViewMode.Full;

            // Minimal gets the slim 22-point title, and Full and Video keep 44.
            _titleConstraint.Constant = mode == RideViewMode.Minimal ? 22 : 44;

            ControlView.VideoPlayerControls.VolumeControl.ToggleOpenClosed(true);
        }

        public override void MouseUp(NSEvent theEvent)
        {
            base.MouseUp(theEvent);
            // After the normal handling, each pop-up control in the control bar has its toggle
            // called with true.
            ControlView.TrainerModeControls.ModeSelectList.Toggle(true, true);
            ControlView.TrainerModeControls.ResistanceControl.ToggleOpenClosed(true);
            ControlView.TrainerModeControls.StandardLevelControl.ToggleOpenClosed(true);
            ControlView.VideoPlayerControls.VolumeControl.ToggleOpenClosed(true);
        }
    }
}
