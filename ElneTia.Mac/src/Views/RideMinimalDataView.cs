/*
 * Lays out shadowed labels for total time, interval time, power, target power, cadence and heart
 * rate around a centred power bar, and runs the hover logic for a play/pause overlay. Mouse
 * tracking covers the rectangles in VisibleRects. Entering or moving the pointer requests that the
 * overlay show. Leaving, or three seconds without movement, requests that it hide unless
 * ForceOverlayVisible is set. These requests are not applied here; they are published on
 * PlayPauseButtonHiddenRequested for a subscriber to act on, and the overlay itself starts hidden.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class RideMinimalDataView : PaintedView, IHoverable
    {
        /// <summary>
        /// Passes an empty drawing action to the base, so everything visible comes from subviews.
        /// </summary>
        public RideMinimalDataView() : base(r => { })
        {
            _cadenceLabel = new TextBlock() {
                Alignment = NSTextAlignment.Right,
                IsShadowed = true,
                TextColor = Colors.White
            };
            this.AddSubview(CadenceView);
            // A low vertical compression resistance (250) lets each label be squeezed in height
            // before higher-priority constraints give way; every label below gets the same value.
            CadenceView.SetContentCompressionResistancePriority(250, NSLayoutConstraintOrientation.Vertical);
            
            _heartRateLabel = new TextBlock() {
                Alignment = NSTextAlignment.Right,
                IsShadowed = true
            };
            this.AddSubview(HeartRateView);
            HeartRateView.SetContentCompressionResistancePriority(250, NSLayoutConstraintOrientation.Vertical);
            
            _intervalTimeLabel = new TextBlock() {
                Alignment = NSTextAlignment.Left,
                IsShadowed = true,
                TextColor = Colors.White,
            };
            this.AddSubview(IntervalTimeView);
            IntervalTimeView.SetContentCompressionResistancePriority(250, NSLayoutConstraintOrientation.Vertical);
            
            // Subview order sets stacking: the overlay goes in after the cadence, heart-rate and
            // interval-time labels but before the power, power bar, target power and total-time
            // views, so those later views draw on top of it.
            PlayPauseOverlay = new RideMinimalDataViewOverlay();
            PlayPauseOverlay.Hidden = true;
            AddSubview(PlayPauseOverlay);

            _powerLabel = new TextBlock() {
                Alignment = NSTextAlignment.Right,
                IsShadowed = true,
                TextColor = Colors.White,
                
            };
            AddSubview(PowerView);
            PowerView.SetContentCompressionResistancePriority(250, NSLayoutConstraintOrientation.Vertical);

            PowerBar = new PowerBar {
                IsShadowed = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AddSubview(PowerBar);

            _targetPowerLabel = new TextBlock() {
                Alignment = NSTextAlignment.Right,
                IsShadowed = true
            };
            this.AddSubview(TargetPowerView);
            TargetPowerView.SetContentCompressionResistancePriority(250, NSLayoutConstraintOrientation.Vertical);
            
            _totalTimeLabel = new TextBlock() {
                Alignment = NSTextAlignment.Left,
                IsShadowed = true,
                TextColor = Colors.White,
                
            };
            AddSubview(TotalTimeView);
            TotalTimeView.SetContentCompressionResistancePriority(250, NSLayoutConstraintOrientation.Vertical);
            
            // Total time sits at top left and interval time at bottom right. Target power sits
            // just left of power at top right. Cadence is at the top just left of heart rate,
            // which is at the bottom right. The power bar is centred with a fixed height and
            // aspect ratio, and its width follows the view's up to a 500-point cap labelled
            // maxPowerBarWidth.
            this.AddConstraints(
                TotalTimeView.WithSameTop(this),
                TotalTimeView.WithSameLeft(this),

                IntervalTimeView.WithSameBottom(this),
                IntervalTimeView.WithSameRight(this),

                TargetPowerView.WithSameTop(this),
                PowerView.WithSameTop(this),
                TargetPowerView.ToLeftOf(PowerView, Margins.Small),
                PowerView.WithSameRight(this),
                
                PowerBar.WithSameCenter(this),
                PowerBar.Height().EqualTo(Mac.Layout.CyclingPowerBar.Height),
                PowerBar.WithAspectRatio(Mac.Layout.CyclingPowerBar.AspectRatio),
                PowerBar.WithSameWidth(this).LessThanOrEqualTo(500).Labeled("maxPowerBarWidth"),
                
                HeartRateView.WithSameBottom(this),
                CadenceView.WithSameTop(this),
                CadenceView.ToLeftOf(HeartRateView, Margins.Small),
                this.WithSameRight(HeartRateView)
            );
        }

        private void Draw(CGRect frame)
        {
            var verticalThinLineY = frame.Height / 2f;
            UIBezierPath verticalThinLineBottomBorderPath = UIBezierPath.FromRect(new CGRect(frame.GetMinX(), verticalThinLineY, frame.Width, 1f));
            NSColor.Black.SetFill();
            verticalThinLineBottomBorderPath.Fill();

            UIBezierPath verticalThinLinePath = UIBezierPath.FromRect(new CGRect(frame.GetMinX(), verticalThinLineY + 1f, frame.Width, 1f));
            UIColor.FromRGBA((88 / 255.0f), (88 / 255.0f), (88 / 255.0f), 255 / 255.0f).SetFill();
            verticalThinLinePath.Fill();

            var sidebarWidth = 7 * frame.Width / 25;
            NSColor color = UIColor.FromRGBA((30 / 255.0f), (30 / 255.0f), (30 / 255.0f), 255 / 255.0f);
            UIBezierPath secondVerticalThinLinePath = UIBezierPath.FromRect(new CGRect(frame.Width - sidebarWidth, frame.GetMinY(), 1f, frame.Height));
            color.SetFill();
            secondVerticalThinLinePath.Fill();
            UIBezierPath firstVerticalThinLinePath = UIBezierPath.FromRect(new CGRect(sidebarWidth, frame.GetMinY(), 1f, frame.Height));
            color.SetFill();
            firstVerticalThinLinePath.Fill();
        }

        /// <summary>
        /// A null value falls back to a single empty rectangle, so tracking-area creation always
        /// gets an array; assigning a new set rebuilds the tracking areas at once.
        /// </summary>
        public CGRect[] VisibleRects {
            get { return _visibleRects ?? new [] {CGRect.Empty}; }
            set { _visibleRects = value; UpdateTrackingAreas(); }
        }

        /// <summary>
        /// Rebuilds the tracking regions from VisibleRects before the base class runs its own
        /// update.
        /// </summary>
        public override void UpdateTrackingAreas()
        {
            this.CreateTrackingAreas(VisibleRects);
            base.UpdateTrackingAreas();
        }

        /// <summary>
        /// Publishes the opposite of the new value as a hidden request. True asks for the overlay
        /// to show. False asks for it to hide even while the pointer is over the view. Setting the
        /// current value again publishes nothing.
        /// </summary>
        public bool ForceOverlayVisible {
            get { return _forceOverlayVisible; }
            set {
                if (_forceOverlayVisible == value)
                    return;

                _forceOverlayVisible = value;
                ProposePlayPauseButtonHidden(!value);
            }
        }

        public bool IsMouseOver { get; private set; }

        /// <summary>
        /// Marks the pointer as inside and requests the overlay; no hide timer starts until the
        /// mouse moves.
        /// </summary>
        public override void MouseEntered(NSEvent theEvent)
        {
            base.MouseEntered(theEvent);

            IsMouseOver = true;
            ProposePlayPauseButtonHidden(false);
        }

        /// <summary>
        /// Cancels any pending hide timer first so it cannot fire after exit, then requests hiding
        /// unless forced visible.
        /// </summary>
        public override void MouseExited(NSEvent theEvent)
        {
            base.MouseExited(theEvent);
            TerminatePauseButtonTimer();
            IsMouseOver = false;
            TryHidePlayPauseOverlay();
        }

        /// <summary>
        /// Each move cancels the previous timer. Only while the pointer is inside does it
        /// re-request the overlay and start a fresh three-second timer, so the overlay hides three
        /// seconds after the last movement; the callback runs on the main-thread scheduler.
        /// </summary>
        public override void MouseMoved(NSEvent theEvent)
        {
            base.MouseMoved(theEvent);

            TerminatePauseButtonTimer();
            if (!IsMouseOver)
                return;

            ProposePlayPauseButtonHidden(false);
            _pauseButtonTimer = Observable.Timer(TimeSpan.FromSeconds(3))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => TryHidePlayPauseOverlay())
                .RegisterWith(this);
        }

        /// <summary>
        /// A BehaviorSubject replays its latest value to each new subscriber, starting at false, so
        /// a new subscriber immediately receives a request to show.
        /// </summary>
        public BehaviorSubject<bool> PlayPauseButtonHiddenRequested => _playPauseButtonHiddenRequested;

        private void ProposePlayPauseButtonHidden(bool hidden)
        {
            _playPauseButtonHiddenRequested.OnNext(hidden);
        }

        /// <summary>
        /// Hands the subscription to DeregisterWith, the counterpart of RegisterWith in MouseMoved;
        /// clearing the field turns repeated calls into no-ops.
        /// </summary>
        private void TerminatePauseButtonTimer()
        {
            _pauseButtonTimer?.DeregisterWith(this);
            _pauseButtonTimer = null;
        }

        /// <summary>
        /// Gate for every automatic hide: while ForceOverlayVisible is set, timer expiry and mouse
        /// exit leave the overlay shown.
        /// </summary>
        private void TryHidePlayPauseOverlay()
        {
            if (!ForceOverlayVisible)
                ProposePlayPauseButtonHidden(true);
        }

        public TextBlock CadenceView { get { return _cadenceLabel; } }
        public TextBlock HeartRateView { get { return _heartRateLabel; } }
        public TextBlock IntervalTimeView { get { return _intervalTimeLabel; } }
        public RideMinimalDataViewOverlay PlayPauseOverlay { get; private set; }
        public PowerBar PowerBar { get; private set; }
        public TextBlock PowerView { get { return _powerLabel; } }
        public TextBlock TargetPowerView { get { return _targetPowerLabel; } }
        public TextBlock TotalTimeView { get { return _totalTimeLabel; } }

        private readonly TextBlock _cadenceLabel;
        private readonly TextBlock _heartRateLabel;
        private readonly TextBlock _intervalTimeLabel;
        private readonly TextBlock _powerLabel;
        private readonly TextBlock _targetPowerLabel;
        private readonly TextBlock _totalTimeLabel;
        
        private IDisposable _pauseButtonTimer;
        private readonly BehaviorSubject<bool> _playPauseButtonHiddenRequested = new BehaviorSubject<bool>(false);
        private bool _forceOverlayVisible;
        private CGRect[] _visibleRects;
    }
}
