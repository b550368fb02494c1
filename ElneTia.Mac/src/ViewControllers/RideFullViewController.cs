/*
 * Connects a ride screen view to its RideViewModel on macOS through reactive bindings and
 * subscriptions. It covers the plot and its rewind button, the text overlay, the resizable stats
 * panel, ramp test overlays, the extend-interval panels, and a pop-up interval summary run by a
 * child controller. Every binding and subscription is passed to RegisterWith(this), so they all
 * share this controller's lifetime. When summary data arrives, the summary is shown half a second
 * later on the main thread, and a timer is started with ToggleIntervalSummary as its callback.
 * OnViewModelChanged passes each non-null view model on to the view's data view controller.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Views;
using Splat;

namespace ElneTia.Mac.ViewControllers
{
    public class RideFullViewController : ViewController<RideFullView, RideViewModel>
    {
        /// <summary>
        /// The child controller is created together with this one and registered with it in the
        /// constructor, before any view is loaded, so ViewDidLoad can take its View right away.
        /// </summary>
        readonly RideIntervalSummaryViewController _intervalSummaryViewController = new RideIntervalSummaryViewController();

        public RideFullViewController()
        {
            _intervalSummaryViewController.RegisterWith(this);
        }

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // lazily create the IntervalSummaryView
            View.IntervalSummaryView = _intervalSummaryViewController.View;

            // bind the plot view again if we changed plots in the middle of a workout
            this.OneWayBind(ViewModel, vm => vm.PlotViewModel.PlotModel, vc => vc.View.PlotView.Model).RegisterWith(this);

            // bind the text on the ride mode panel
            this.OneWayBind(ViewModel, vm => vm.TextViewModel.Text, vc => vc.View.TextOverlay.Text.StringValue).RegisterWith(this);

            // bind whatever ride stats position is stored in the settings
            this.OneWayBind(ViewModel, vm => vm.NewRideStatsPanelHeight, vc => vc.View.ResizeHandlePosition).RegisterWith(this);

            // save the current ride stats panel position whenever the position is changed
            this.WhenAnyObservable(vc => vc.View.ResizeHandleDragged)
                .Subscribe(_ =>
                {
                    // The dragged position is copied into RideStatsPanelHeight first, because
                    // PersistStatsPanelHeight runs with a null parameter. The text overlay is then
                    // marked for redraw because the panel edge has moved.
                    ViewModel.RideStatsPanelHeight = View.ResizeHandlePosition;
                    ViewModel.PersistStatsPanelHeight.ExecuteCommand(null);
                    View.TextOverlay.NeedsDisplay = true;
                }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.LastIntervalSummaryViewModel)
                .Subscribe(vm =>
                {
                    // The child always takes the latest summary view model, including null, so it
                    // never shows a summary from an earlier interval.
                    _intervalSummaryViewController.ViewModel = vm;
                }).RegisterWith(this);

            // The timer gets ToggleIntervalSummary as its callback and is registered with this
            // controller, so it is disposed together with the bindings.
            var hideIntervalSummaryTimer = new IntervalSummaryTimer(ToggleIntervalSummary);
            hideIntervalSummaryTimer.RegisterWith(this);

            // show the IntervalSummaryView when the interval completes
            this.ObservableForProperty(vc => vc.ViewModel.LastIntervalSummaryViewModel.Data, false, true)
                .Where(d => d.Value != null)
                .Delay(TimeSpan.FromSeconds(0.5))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    // ObservableForProperty with skipInitial set to true ignores whatever Data
                    // holds at load time and reacts only to later changes, and null Data is
                    // filtered out. Delay emits on a background scheduler, so ObserveOn moves the
                    // work back to the main thread before the view is touched. The timer is
                    // started and the summary is shown 0.5 s after each non-null Data arrives.
                    hideIntervalSummaryTimer.Start();
                    ToggleIntervalSummary(true);
                })
                .RegisterWith(this);

            // redraw the text when the window resizes
            Observable.FromEventPattern(h => AppDelegate.MainWindowController.Window.DidResize += h, h => AppDelegate.MainWindowController.Window.DidResize -= h)
                .Subscribe(args =>
                {
                    // This self-assignment is not a no-op: it runs the ResizeHandlePosition setter
                    // again so the layout is recalculated for the new window size.
                    View.ResizeHandlePosition = View.ResizeHandlePosition;
                })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.PlotViewModel.TimeAxisPosition)
                .Subscribe(p =>
                {
                    // The plot's rewind position follows TimeAxisPosition, including its value at
                    // load, because WhenAnyValue emits the current value first.
                    View.PlotView.SetRewindPosition(p);
                })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.CanRewind)
                .Subscribe(b =>
                {
                    // The button is visible only while CanRewind is true.
                    View.PlotView.RewindButton.Hidden = !b;
                })
                .RegisterWith(this);

            Observable.FromEventPattern(h => View.PlotView.RewindButton.Activated += h, h => View.PlotView.RewindButton.Activated -= h)
                .Subscribe(_ =>
                {
                    ViewModel.Rewind.ExecuteCommand(null);
                    // The button is hidden as soon as it is clicked. Because WhenAnyValue emits
                    // only on changes, it appears again only after CanRewind changes back to true.
                    View.PlotView.RewindButton.Hidden = true;
                })
                .RegisterWith(this);

            // show/hide step test overlays
            this.WhenAnyValue(vc => vc.ViewModel.IsRampTestOverlayVisible)
                .Subscribe(isVisible =>
                {
                    // This hides the whole overlay container. The three child views below are
                    // toggled on their own, so a child shows only while this container is also
                    // visible.
                    View.RampTestOverlay.Hidden = !isVisible;
                })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.IsRampTestCompleteOverlayVisible)
                .Subscribe(isVisible =>
                {
                    View.RampTestOverlay.RampTestOverlayCompleteView.Hidden = !isVisible;
                })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.IsRampTestCooldownOverlayVisible)
                .Subscribe(isVisible =>
                {
                    View.RampTestOverlay.RampTestOverlayCooldownView.Hidden = !isVisible;
                })
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.IsRampTestWelcomeOverlayVisible)
                .Subscribe(isVisible =>
                {
                    View.RampTestOverlay.RampTestOverlayWelcomeView.Hidden = !isVisible;
                })
                .RegisterWith(this);

            // FinishRampTest is bound as a command, so the button runs it, while EndWorkout below
            // is bound one-way to the EndTest property.
            this.BindCommand(ViewModel, vm => vm.FinishRampTest, vc => vc.View.RampTestOverlay.RampTestOverlayCompleteView.FinishTestButton)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.EndWorkout, vc => vc.View.RampTestOverlay.RampTestOverlayCooldownView.EndTest)
                .RegisterWith(this);

            // show/hide the extend interval button, options panel, and undo panels
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalButton, vc => vc.View.ExtendIntervalButtonBackground.Hidden, show => !show).RegisterWith(this);
            // The button and its background are bound to the same flag so they always hide and
            // show together; the undo panel below does the same.
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalButton, vc => vc.View.ExtendIntervalButton.Hidden, show => !show).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalOptions, vc => vc.View.ExtendIntervalOptions.Hidden, show =>
            {
                // clear MouseOver flag in case the options are dismissed with the mouse
                // pointer over a button the next time it appears none of the buttons are
                // clickable until the mouse leaves and re-enters the button
                if (View.ExtendIntervalOptions.CancelButton.MouseOver)
                {
                    View.ExtendIntervalOptions.CancelButton.MouseOver = false;
                }
                if (View.ExtendIntervalOptions.Extend1MinuteButton.MouseOver)
                {
                    View.ExtendIntervalOptions.Extend1MinuteButton.MouseOver = false;
                }
                if (View.ExtendIntervalOptions.Extend5MinutesButton.MouseOver)
                {
                    View.ExtendIntervalOptions.Extend5MinutesButton.MouseOver = false;
                }
                if (View.ExtendIntervalOptions.Extend10MinutesButton.MouseOver)
                {
                    View.ExtendIntervalOptions.Extend10MinutesButton.MouseOver = false;
                }
                // This conversion runs on every change of ShowExtendIntervalOptions, hiding as
                // well as showing, and inverts the flag because the target is Hidden.
                return !show;
            }).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalUndo, vc => vc.View.ExtendIntervalUndoBackground.Hidden, show => !show).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalUndo, vc => vc.View.ExtendIntervalUndo.Hidden, show => !show).RegisterWith(this);

            // bind the options panel UI
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalButtonText, vc => vc.View.ExtendIntervalButton.Title).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalOptionsTitleText, vc => vc.View.ExtendIntervalOptions.Title.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalUndoDurationText, vc => vc.View.ExtendIntervalUndo.DurationTextBlock.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalUndoText, vc => vc.View.ExtendIntervalUndo.LabelTextBlock.StringValue).RegisterWith(this);

            // bind the commands
            this.BindCommand(ViewModel, vm => vm.OpenExtendIntervalOptionsCommand, vc => vc.View.ExtendIntervalButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.DismissExtendIntervalCommand, vc => vc.View.ExtendIntervalOptions.CancelButton).RegisterWith(this);
            // All three extend buttons use the same command with a fixed parameter from
            // Observable.Return. For example, clicking the 5-minute button runs
            // ExtendIntervalCommand with 5.
            this.BindCommand(ViewModel, vm => vm.ExtendIntervalCommand, vc => vc.View.ExtendIntervalOptions.Extend1MinuteButton, Observable.Return(1)).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ExtendIntervalCommand, vc => vc.View.ExtendIntervalOptions.Extend5MinutesButton, Observable.Return(5)).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ExtendIntervalCommand, vc => vc.View.ExtendIntervalOptions.Extend10MinutesButton, Observable.Return(10)).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.UndoExtendIntervalCommand, vc => vc.View.ExtendIntervalUndo.Button).RegisterWith(this);
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            // With a null view model the data view controller keeps its previous one, because
            // nothing is assigned.
            if (ViewModel == null)
            {
                return;
            }

            View.DataViewController.ViewModel = ViewModel;
        }

        /// <summary>
        /// Called both by the interval summary timer and by the delayed Data subscription, so it
        /// can run after the view model is gone; in that case it simply returns.
        /// </summary>
        void ToggleIntervalSummary(bool show)
        {
            try
            {
                if (ViewModel == null)
                {
                    return;
                }
                if (!show)
                {
                    View.HideIntervalSummaryView();
                }
                else
                {
                    // reset the history graph when an interval summary becomes visible
                    _intervalSummaryViewController.Refresh();

                    View.ShowIntervalSummaryView();
                }
            }
            catch (ObjectDisposedException)
            {
                // thrown when the window is being disposed
            }
        }
    }
}
