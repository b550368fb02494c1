/*
 * Lays out the ride screen's 44-point control bar. A close button, the intensity stepper, the
 * connected devices, the trainer controls and the extend-interval view run left to right, while
 * the mode buttons sit at the right edge with the video controls to their left. The Mode property
 * controls what is visible: each change runs OnModeChanged, which shows the close button only in
 * Minimal mode, selects the matching mode button and shows the video controls only in Video mode.
 * The constructor calls OnModeChanged once so that the default mode is applied from the start.
 */
using System;
using AppKit;
using System.Linq;
using ElneTia.Client;
using ElneTia.Mac.ViewElements;
using ElneTia.Extensions;
using ElneTia.Client.Desktop.ViewModels;
using Cirrious.FluentLayouts.Touch;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Controls.Base;
using Colors = ElneTia.Mac.Colors;
using CoreGraphics;
using System.Reactive.Linq;

namespace ElneTia.Mac.Views
{
    public class RideControlView : View
    {
        public MinimizeCloseButton CloseButton { get; } = new MinimizeCloseButton { DefaultBackgroundColor = Colors.Charcoal, TranslatesAutoresizingMaskIntoConstraints = false };
        public RideIntensityStepper IntensityStepper { get; } = new RideIntensityStepper { TranslatesAutoresizingMaskIntoConstraints = false };
        public RideConnectedDevices ConnectedDevices { get; } = new RideConnectedDevices { TranslatesAutoresizingMaskIntoConstraints = false };
        public TrainerModeControls TrainerModeControls { get; } = new TrainerModeControls { TranslatesAutoresizingMaskIntoConstraints = false };
        public VideoPlayerControls VideoPlayerControls { get; } = new VideoPlayerControls { TranslatesAutoresizingMaskIntoConstraints = false };
        public RideModeControls ModeControls { get; } = new RideModeControls { TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// The controller's view is added as a subview through ExtendIntervalView, so the
        /// controller has to exist before the constructor runs.
        /// </summary>
        public ExtendIntervalViewController ExtendIntervalViewController { get; } = new ExtendIntervalViewController { View = { TranslatesAutoresizingMaskIntoConstraints = false } };
        /// <summary>
        /// Width of the close button, switched between 54 and 0. When it is 0, the stepper moves to
        /// 20 points from the left edge.
        /// </summary>
        readonly NSLayoutConstraint _closeButtonConstraint;
        RideViewMode _mode;

        public RideControlView()
        {
            ExtendIntervalViewController.RegisterWith(this);
            BackgroundColor = Colors.Charcoal;

            // An 8-point gradient strip across the top. It is added last, so it draws above the
            // other subviews.
            var painter = new PaintedView(rect =>
            {
                Shapes.DrawVerticalGradient(rect, Colors.CharcoalDarker);
            }) { TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(CloseButton);
            AddSubview(IntensityStepper);
            AddSubview(ConnectedDevices);
            AddSubview(TrainerModeControls);
            AddSubview(ExtendIntervalView);
            AddSubview(VideoPlayerControls);
            AddSubview(ModeControls);
            AddSubview(painter);

            this.AddConstraints(
                CloseButton.WithSameLeft(this),
                CloseButton.AtTopOf(this, 1),
                CloseButton.WithSameBottom(this)
            );

            // Single() takes the one constraint from the fluent width expression so its constant
            // can be changed later.
            AddConstraint(_closeButtonConstraint = CloseButton.Width().EqualTo(54f).ToLayoutConstraints().Single());

            this.AddConstraints(
                IntensityStepper.ToRightOf(CloseButton, 20),
                IntensityStepper.WithSameCenterY(this),
                IntensityStepper.Width().EqualTo(120),
                IntensityStepper.Height().EqualTo(26)
            );

            this.AddConstraints(
                ConnectedDevices.ToRightOf(IntensityStepper, 20),
                ConnectedDevices.WithSameTop(this),
                ConnectedDevices.WithSameBottom(this)
            );

            this.AddConstraints(
                TrainerModeControls.ToRightOf(ConnectedDevices, 20),
                TrainerModeControls.WithSameCenterY(this)
            );

            this.AddConstraints(
                ExtendIntervalView.ToRightOf(TrainerModeControls, 20),
                ExtendIntervalView.WithSameCenterY(this),
                ExtendIntervalView.WithSameHeight(this)
            );

            // The mode buttons are anchored to the right edge, and the video controls are placed
            // relative to them rather than to the left-hand group.
            this.AddConstraints(
                ModeControls.AtRightOf(this, 20),
                ModeControls.WithSameCenterY(this)
            );

            this.AddConstraints(
                VideoPlayerControls.ToLeftOf(ModeControls, 50),
                VideoPlayerControls.WithSameCenterY(this)
            );

            this.AddConstraints(
                painter.WithSameLeft(this),
                painter.AtTopOf(this),
                painter.WithSameRight(this),
                painter.Height().EqualTo(8f)
            );

            // The Mode setter reacts only to changes, so without this call the initial default
            // mode would never be applied.
            OnModeChanged();
        }

        public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 44);

        public ExtendIntervalView ExtendIntervalView => ExtendIntervalViewController.View;

        public RideViewMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                // Setting an equal value is ignored, which avoids a repeated relayout and volume
                // toggle.
                if (_mode != value)
                {
                    _mode = value;
                    OnModeChanged();
                }
            }
        }

        void OnModeChanged()
        {
            // Hidden must be set first, because the constraint on the next line reads
            // CloseButton.Hidden.
            CloseButton.Hidden = Mode != RideViewMode.Minimal;

            _closeButtonConstraint.Constant = CloseButton.Hidden ? 0 : 54f;

            // The matching mode button is set to Selected, and the other two are reset to Normal.
            ModeControls.WindowModeButton.ControlState = Mode == RideViewMode.Window ? ControlState.Selected : ControlState.Normal;
            ModeControls.MinimalModeButton.ControlState = Mode == RideViewMode.Minimal ? ControlState.Selected : ControlState.Normal;
            ModeControls.VideoModeButton.ControlState = Mode == RideViewMode.Video ? ControlState.Selected : ControlState.Normal;

            VideoPlayerControls.Hidden = Mode != RideViewMode.Video;
            // This runs with true on every mode change, whichever mode is entered.
            VideoPlayerControls.VolumeControl.ToggleOpenClosed(true);
        }
    }
}
