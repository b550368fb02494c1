/*
 * Shows live ride figures in a three-by-two grid whose divider lines are painted by Draw: interval
 * and total time, power with a power bar and target power, then heart rate and cadence. It also
 * manages a play/pause overlay on hover. Each time Frame is set, the font of every value block is
 * resized from the new frame. Mouse tracking areas are built from VisibleRects. Entering the view
 * or moving the mouse shows the overlay. A three-second timer that restarts on every move, or
 * leaving the view, hides it again unless ForceOverlayVisible holds it open.
 */
using AppKit;

using CoreGraphics;

using ReactiveUI;

using System;
using System.Linq;
using System.Reactive.Linq;

using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Utilities;

using Enumerable = System.Linq.Enumerable;

namespace ElneTia.Mac.Views
{
    public class RideFullDataView : PaintedView, IHoverable
    {
        /// <summary>
        /// These are the caption labels; Place gives them their text and style, and only the value
        /// blocks are exposed.
        /// </summary>
        private readonly TextBlock _cadenceLabel = new TextBlock();

        private readonly TextBlock _heartRateLabel = new TextBlock();

        private readonly TextBlock _intervalTimeLabel = new TextBlock();

        private readonly TextBlock _powerLabel = new TextBlock();

        private readonly TextBlock _targetPowerLabel = new TextBlock();

        private readonly TextBlock _totalTimeLabel = new TextBlock();

        /// <summary>
        /// Holds the pending hide timer started by MouseMoved; it is null when no timer is running.
        /// </summary>
        private IDisposable _pauseButtonTimer;

        private bool _forceOverlayVisible;

        private CGRect[] _visibleRects;

        public TextBlock CadenceView { get; }

        public TextBlock HeartRateView { get; }

        public TextBlock IntervalTimeView { get; }

        public View PlayPauseOverlayContainer { get; }

        public RideFullDataViewOverlay PlayPauseOverlay { get; }

        public PowerBar PowerBar { get; }

        public TextBlock PowerView { get; }

        public TextBlock TargetPowerView { get; }

        public TextBlock TotalTimeView { get; }

        /// <summary>
        /// Three columns split at 7/25 of the width from each side and two rows split at mid-height, as Draw
        /// paints them: interval and total time on the left, power, the power bar and target power in the
        /// middle, heart rate and cadence on the right, each value under its caption.
        /// </summary>
        public RideFullDataView()
        {
            // Draw receives the view's frame on each paint and draws the grid dividers from it.
            SetPainter(Draw);

            IntervalTimeView = CreateValue();
            TotalTimeView = CreateValue();
            PowerView = CreateValue();
            TargetPowerView = CreateValue();
            HeartRateView = CreateValue();
            CadenceView = CreateValue();
            PowerBar = new PowerBar { TranslatesAutoresizingMaskIntoConstraints = false };
            PlayPauseOverlay = new RideFullDataViewOverlay { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
            PlayPauseOverlayContainer = new View { TranslatesAutoresizingMaskIntoConstraints = false };

            // Worked positions for a 500 by 200 view: column 0.28 centres at x 70, 1 at x 250 and
            // 1.72 at x 430; row 0.5 centres at y 50 and 1.5 at y 150.
            Place(IntervalTimeView, _intervalTimeLabel, "INTERVAL TIME", 0.28f, 0.5f);
            Place(TotalTimeView, _totalTimeLabel, "TOTAL TIME", 0.28f, 1.5f);
            Place(PowerView, _powerLabel, "POWER", 1f, 0.5f);
            Place(TargetPowerView, _targetPowerLabel, "TARGET POWER", 1f, 1.5f);
            Place(HeartRateView, _heartRateLabel, "HEART RATE", 1.72f, 0.5f);
            Place(CadenceView, _cadenceLabel, "CADENCE", 1.72f, 1.5f);

            AddSubview(PowerBar);
            // The bar sits Margins.Small below the power value, centred horizontally, and its size
            // comes from the cycling power bar's layout height and aspect ratio.
            this.AddConstraints(
                PowerBar.WithSameCenterX(this),
                PowerBar.Top().EqualTo(Margins.Small).BottomOf(PowerView),
                PowerBar.Height().EqualTo(Mac.Layout.CyclingPowerBar.Height),
                PowerBar.WithAspectRatio(Mac.Layout.CyclingPowerBar.AspectRatio));

            // The overlay fills a container that in turn fills this view; because it is added
            // last, it lies above every label and value.
            PlayPauseOverlayContainer.AddSubview(PlayPauseOverlay);
            PlayPauseOverlayContainer.AddConstraints(PlayPauseOverlay.SameAs(PlayPauseOverlayContainer));
            AddSubview(PlayPauseOverlayContainer);
            this.AddConstraints(PlayPauseOverlayContainer.SameAs(this));
        }

        /// <summary>
        /// Value blocks share bold, white, centred text; their font size is left for the Frame
        /// setter to set.
        /// </summary>
        static TextBlock CreateValue()
        {
            return new TextBlock
            {
                Alignment = NSTextAlignment.Center,
                FontFamily = "SFUIDisplay-Bold",
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
        }

        /// <summary>
        /// Centres the value in its cell, the multipliers giving the cell's centre against the view's, and
        /// puts the caption just above it.
        /// </summary>
        void Place(TextBlock value, TextBlock label, string caption, float column, float row)
        {
            // Every caption gets the same 12-point grey style.
            label.StringValue = caption;
            label.FontSize = 12;
            label.TextColor = Colors.Grey;
            label.TranslatesAutoresizingMaskIntoConstraints = false;

            AddSubview(label);
            AddSubview(value);

            this.AddConstraints(
                value.CenterX().EqualTo().CenterXOf(this).WithMultiplier(column),
                value.CenterY().EqualTo().CenterYOf(this).WithMultiplier(row),
                label.WithSameCenterX(value),
                label.Above(value, 2));
        }

        public override CGRect Frame
        {
            get { return base.Frame; }
            set
            {
                base.Frame = value;

                // The width is quartered for the font calculation. Example: an 800 by 200 frame
                // gives a width of 200, min(100, 160) = 100, times 0.6 = 60 points. A 400 by 300
                // frame gives min(150, 80) = 80, which makes 48 points.
                var width = value.Width / 4;

                float fontSize = (float)Math.Floor(Math.Min(value.Height / 2, width * 0.8) * 0.6);

                // Only the six value blocks are resized, all to the same size; the captions keep
                // their 12-point size.
                foreach (TextBlock view in Enumerable.Concat(new[] { CadenceView, HeartRateView, IntervalTimeView }, new[] { PowerView, TargetPowerView, TotalTimeView }) )
                {
                    view.FontSize = fontSize;
                }
            }
        }

        public override void MouseEntered(AppKit.NSEvent theEvent)
        {
            base.MouseEntered(theEvent);

            // MouseMoved checks IsMouseOver and only restarts the hide timer while the pointer is
            // inside.
            IsMouseOver = true;

            PlayPauseOverlay.Hidden = false;
        }

        public override void MouseExited(AppKit.NSEvent theEvent)
        {
            base.MouseExited(theEvent);

            // The pending timer is cancelled first, so only this call decides whether the overlay
            // hides.
            TerminatePauseButtonTimer();

            IsMouseOver = false;

            // The overlay stays shown when ForceOverlayVisible is true.
            TryHidePlayPauseOverlay();
        }

        public override void MouseMoved(AppKit.NSEvent theEvent)
        {
            base.MouseMoved(theEvent);

            // Every move cancels the running timer, so the overlay hides three seconds after the
            // last movement, not the first.
            TerminatePauseButtonTimer();

            if (IsMouseOver)
            {
                PlayPauseOverlay.Hidden = false;

                // Observable.Timer fires on a background scheduler by default, so the callback is
                // moved to RxApp.MainThreadScheduler before it touches Hidden on an AppKit view.
                _pauseButtonTimer = Observable.Timer(TimeSpan.FromSeconds(3))
                                              .ObserveOn(RxApp.MainThreadScheduler)
                                              .Subscribe(_ => TryHidePlayPauseOverlay())
                                              .RegisterWith(this);
            }
        }

        private void TerminatePauseButtonTimer()
        {
            // Hands the subscription to DeregisterWith before clearing the field, so a second call
            // finds null and does nothing.
            _pauseButtonTimer?.DeregisterWith(this, true);
            _pauseButtonTimer = null;
        }

        private void TryHidePlayPauseOverlay()
        {
            if (!ForceOverlayVisible)
            {
                PlayPauseOverlay.Hidden = true;
            }
        }

        public override void UpdateTrackingAreas()
        {
            // Tracking areas are rebuilt from VisibleRects, which falls back to a single empty
            // rectangle when none were set.
            this.CreateTrackingAreas(VisibleRects);

            base.UpdateTrackingAreas();
        }

        public bool ForceOverlayVisible
        {
            get { return _forceOverlayVisible; }
            set
            {
                // Assigning the current value returns early and leaves the overlay's visibility as
                // it is.
                if (_forceOverlayVisible == value)
                {
                    return;
                }

                _forceOverlayVisible = value;

                // Setting this to false hides the overlay even while the pointer is over the view;
                // it reappears on the next mouse move.
                PlayPauseOverlay.Hidden = !value;
            }
        }

        public bool IsMouseOver { get; private set; }

        public CGRect[] VisibleRects
        {
            // When no rectangles were set, this returns a one-element array holding CGRect.Empty
            // rather than null.
            get { return _visibleRects ?? new[] { CGRect.Empty }; }
            set
            {
                _visibleRects = value;

                // Every assignment rebuilds the tracking areas at once.
                UpdateTrackingAreas();
            }
        }

        private void Draw(CGRect frame)
        {
            // Two one-point lines at mid-height, black and then grey just below it, split the two
            // rows.
            var midY = frame.Height / 2;

            var blackLine = PaintCode.Base.UIBezierPath.FromRect(new CGRect(CoreGraphics.RectangleFExtensions.GetMinX(frame), midY, frame.Width, 1));

            NSColor.Black.SetFill();
            blackLine.Fill();

            var grayLine = PaintCode.Base.UIBezierPath.FromRect(new CGRect(CoreGraphics.RectangleFExtensions.GetMinX(frame), midY + 1, frame.Width, 1));

            ElneTia.Mac.PaintCode.Base.UIColor.FromRGBA(0.345f, 0.345f, 0.345f, 1).SetFill();
            grayLine.Fill();

            // The column dividers sit 7/25 of the width in from each side: a 500-wide frame puts
            // them at x 140 and x 360, so the middle column is 220 points wide.
            var offset = 7 * frame.Width / 25;

            var borderLineColor = ElneTia.Mac.PaintCode.Base.UIColor.FromRGBA(0.118f, 0.118f, 0.118f, 1);

            var rightBorderLine = PaintCode.Base.UIBezierPath.FromRect(new CGRect(frame.Width - offset, CoreGraphics.RectangleFExtensions.GetMinY(frame), 1, frame.Height));

            borderLineColor.SetFill();
            rightBorderLine.Fill();

            var leftBorderLine = PaintCode.Base.UIBezierPath.FromRect(new CGRect(offset, CoreGraphics.RectangleFExtensions.GetMinY(frame), 1, frame.Height));

            borderLineColor.SetFill();
            leftBorderLine.Fill();
        }
    }
}
