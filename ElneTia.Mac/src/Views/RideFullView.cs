/*
 * Lays out the ride screen as a data panel above a plot, split by a resize handle whose top offset
 * lives in one stored constraint. The extend button, its options and the undo strip all sit at one
 * spot 20 points below the handle, and two of them have a translucent backdrop that follows their
 * size. Overlays are laid over the plot. An interval summary view can be swapped in, then slid up
 * over the bottom of the plot or back down by animating a single top constraint. The end of a drag
 * is reported through an observable that ResizeCompleted feeds.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using CoreGraphics;
using AppKit;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;
using static ElneTia.Mac.FluentLayoutExtensions;
using static ElneTia.Mac.AdvancedFluentLayoutExtensions;

namespace ElneTia.Mac.Views
{
    public class RideFullView : ElneTia.Mac.Controls.Base.View
    {
        #region Variables

        /// <summary>
        /// Holds the handle's offset from the view's top; ResizeHandlePosition reads and writes its
        /// constant, which starts at 312.
        /// </summary>
        private readonly NSLayoutConstraint _resizeHandleConstraint;

        /// <summary>
        /// Ties the summary's top to the plot's bottom: the constant is 0 when hidden and minus the
        /// summary height when shown. It is null until IntervalSummaryView is first assigned.
        /// </summary>
        NSLayoutConstraint _intervalSummaryConstraint;
        RideIntervalSummaryView _intervalSummaryView;
        /// <summary>
        /// Backs ResizeHandleDragged; it emits only when ResizeCompleted is called.
        /// </summary>
        readonly Subject<Unit> _resizeHandleDragged = new Subject<Unit>();
        #endregion Variables

        #region Properties

        public RideFullDataViewController DataViewController { get; } = new RideFullDataViewController
        {
            View = {
                TranslatesAutoresizingMaskIntoConstraints = false
            }
        };

        public MacRidePlotView PlotView { get; } = new MacRidePlotView {TranslatesAutoresizingMaskIntoConstraints = false};

        public RideFullDataView DataView => DataViewController.View;

        public RideFullDataViewResizeHandle ResizeHandle { get; }

        public RampTestOverlay RampTestOverlay { get; } = new RampTestOverlay {TranslatesAutoresizingMaskIntoConstraints = false};
        public RideIntervalSummaryView IntervalSummaryView
        {
            get => _intervalSummaryView;
            // Each assignment removes the previous summary and builds constraints for the new one:
            // full width, DefaultHeight tall, with its top starting at the plot's bottom.
            set
            {
                _intervalSummaryView?.RemoveFromSuperview();
                _intervalSummaryView = value;

                _intervalSummaryView.WantsLayer = true;
                _intervalSummaryView.TranslatesAutoresizingMaskIntoConstraints = false;

                AddSubview(_intervalSummaryView);

                AddConstraints(_intervalSummaryView.WithSameLeft(this),
                               _intervalSummaryView.WithSameRight(this),
                               _intervalSummaryView.Height().EqualTo(RideIntervalSummaryView.DefaultHeight));
                // Kept in a field so that Show and HideIntervalSummaryView can animate its
                // constant.
                AddConstraint(_intervalSummaryConstraint = (_intervalSummaryView.Top().EqualTo(0).BottomOf(PlotView)).ToLayoutConstraints().Single());
            }
        }

        public RideTextOverlay TextOverlay { get; } = new RideTextOverlay { TranslatesAutoresizingMaskIntoConstraints = false };

        public View ExtendIntervalButtonBackground { get; } = new View { BackgroundColor = Colors.Black.ColorWithAlpha(.8f), TranslatesAutoresizingMaskIntoConstraints = false };

        public NSButton ExtendIntervalButton { get; } = new OutlinedButton { Style = OutlineButtonStyle.Dark, Title = "Extend Warmup" };

        public ExtendIntervalOptions ExtendIntervalOptions { get; } = new ExtendIntervalOptions(0.5f);

        public View ExtendIntervalUndoBackground { get; } = new View { BackgroundColor = Colors.Black.ColorWithAlpha(.8f), TranslatesAutoresizingMaskIntoConstraints = false };

        public ExtendIntervalUndo ExtendIntervalUndo { get; } = new ExtendIntervalUndo();
        #endregion Properties

        #region Constructors

        public RideFullView()
        {
            DataViewController.RegisterWith(this);

            // Subviews added later draw on top, so the text overlay, added last, covers the plot,
            // the ramp overlay and the handle.
            AddSubview(DataView);
            AddSubview(PlotView);
            AddSubview(ExtendIntervalButtonBackground);
            AddSubview(ExtendIntervalButton);
            AddSubview(ExtendIntervalOptions);
            AddSubview(ExtendIntervalUndoBackground);
            AddSubview(ExtendIntervalUndo);
            AddSubview(RampTestOverlay);
            AddSubview(ResizeHandle = new RideFullDataViewResizeHandle(this) { TranslatesAutoresizingMaskIntoConstraints = false });
            AddSubview(TextOverlay);

            // ExtendIntervalButton, ExtendIntervalOptions and ExtendIntervalUndo don't turn off
            // autoresizing translation in their own initializers, so they rely on this call.
            this.SubviewsDoNotTranslateAutoresizingMaskIntoConstraints();

            AddConstraints(ResizeHandle.WithSameLeft(this), ResizeHandle.WithSameRight(this), ResizeHandle.Height().EqualTo(12));
            // The handle starts 312 points below the top. The data view fills everything above it
            // and the plot everything below, so changing this constant resizes both.
            AddConstraint(_resizeHandleConstraint = (ResizeHandle.WithSameTop(this).Plus(312)).ToLayoutConstraints().Single());
            AddConstraints(DataView.WithSameLeft(this), DataView.WithSameTop(this), DataView.WithSameRight(this), DataView.Above(ResizeHandle));
            AddConstraints(PlotView.WithSameLeft(this), PlotView.Below(ResizeHandle), PlotView.WithSameRight(this), PlotView.WithSameBottom(this));

            AddConstraints(ExtendIntervalButtonBackground.SameAs(ExtendIntervalButton));
            // The button, the options and the undo strip are each centered 20 points below the
            // handle, so they occupy the same place.
            AddConstraints(ExtendIntervalButton.WithSameCenterX(this), ExtendIntervalButton.Below(ResizeHandle, 20f));

            AddConstraints(ExtendIntervalOptions.WithSameCenterX(this), ExtendIntervalOptions.Below(ResizeHandle, 20f));

            AddConstraints(ExtendIntervalUndoBackground.SameAs(ExtendIntervalUndo, -10f));
            AddConstraints(ExtendIntervalUndo.WithSameCenterX(this), ExtendIntervalUndo.Below(ResizeHandle, 20));
            AddConstraints(RampTestOverlay.SameAs(PlotView));
            // The text overlay covers the plot except for the plot's bottom 35 points.
            AddConstraints(TextOverlay.WithSameLeft(PlotView), TextOverlay.WithSameTop(PlotView), TextOverlay.WithSameRight(PlotView), TextOverlay.WithSameHeight(PlotView).Minus(35));
        }

        /// <summary>
        /// This native-handle constructor builds no subviews or constraints, so ResizeHandle and
        /// the handle constraint stay null on this path.
        /// </summary>
        public RideFullView(IntPtr ptr) : base(ptr) { }

        #endregion Constructors

        #region Methods

        public float ResizeHandlePosition
        {
            get => (float) _resizeHandleConstraint.Constant;
            // Clamp gets 266 and the larger of Bounds.Height − 380 and 320 as its bounds. With a
            // 1000-point-tall view the bounds are 266 and 620, so 700 becomes 620. Below 700
            // points of height the upper bound stays at 320.
            set => _resizeHandleConstraint.Constant = (nfloat) value.Clamp(266, (float) Math.Max(Bounds.Height - 380, 320));

        }

        public IObservable<Unit> ResizeHandleDragged => _resizeHandleDragged;

        /// <summary>
        /// Called when a drag ends; it pushes one Unit to the subscribers of ResizeHandleDragged.
        /// </summary>
        public void ResizeCompleted() => _resizeHandleDragged.OnNext(Unit.Default);

        public void HideIntervalSummaryView()
        {
            // Animates the summary's top back to the plot's bottom over 0.25 s, and hides the view
            // only once the animation completes, so the slide is visible. IntervalSummaryView must
            // have been set first.
            this.RunDisposableAnimation(context =>
                                                          {
                                                              context.Duration = 0.25;
                                                              ((NSLayoutConstraint)_intervalSummaryConstraint.Animator).Constant = 0;
                                                          },
                                                          () => IntervalSummaryView.Hidden = true);
        }

        public void ShowIntervalSummaryView()
        {
            // Unhides the summary before animating so the slide is seen. The −DefaultHeight
            // constant raises it to overlap the bottom of the plot by its own height.
            IntervalSummaryView.Hidden = false;

            this.RunDisposableAnimation(context =>
                                                          {
                                                              context.Duration = 0.25;
                                                              ((NSLayoutConstraint)_intervalSummaryConstraint.Animator).Constant = -RideIntervalSummaryView.DefaultHeight;
                                                          });
        }
        #endregion Methods
    }
}
