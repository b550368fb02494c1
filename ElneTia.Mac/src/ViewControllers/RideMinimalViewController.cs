/*
 * Drives the minimal ride screen: it binds the two plot views and the overlay text to the ride
 * view model, and in text-overlay mode it adds two child windows above the main window, one for
 * interval summaries and one for text. The overlay windows are rebuilt each time the mode changes
 * and are closed when the ride model reports it is closing. Their frames are refreshed when the
 * view lays out, when the main window moves and when its screen changes. New interval summary data
 * pops up the summary window after half a second, and a timer gets the same toggle method as its
 * callback.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using OxyPlot;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
  public class RideMinimalViewController : ViewController<RideMinimalView, RideViewModel>
  {
    RideIntervalSummaryWindow _intervalSummaryWindow;
    TextOverlayWindow _textOverlayWindow;

    protected override void ViewDidLoad()
    {
      base.ViewDidLoad();
      // Each binding and subscription is handed to RegisterWith so that it stays tied to this
      // controller.
      this.OneWayBind(ViewModel, vm => vm.PlotViewModelLeft.PlotModel, vc => vc.View.LeftPlotView.Model)
        .RegisterWith(this);
      this.OneWayBind(ViewModel, vm => vm.PlotViewModelRight.PlotModel, vc => vc.View.RightPlotView.Model)
        .RegisterWith(this);
      this.OneWayBind(ViewModel, vm => vm.TextViewModel.Text, vc => vc.Text)
        .RegisterWith(this);

      // DistinctUntilChanged rebuilds the overlay windows only when the mode actually changes, not
      // when the same mode is emitted again.
      this.WhenAnyValue(vc => vc.ViewModel.Mode).DistinctUntilChanged()
          .Subscribe(CreateOverlayWindows)
          .RegisterWith(this);

      this.WhenAnyValue(vc => vc.ViewModel.Model.IsClosing)
        .Where(isClosing => isClosing)
        .Subscribe(_ => CloseOverlayWindows())
        .RegisterWith(this);

      this.WhenAnyValue(vc => vc.ViewModel.LastIntervalSummaryViewModel)
        .Subscribe(vm =>
        {
          // The summary window exists only in text-overlay mode, so in other modes the new summary
          // view model is simply not forwarded.
          if (_intervalSummaryWindow != null)
          {
            _intervalSummaryWindow.Controller.ViewModel = vm;
          }
        })
        .RegisterWith(this);

      Observable.FromEventPattern(ev => View.LayedOut += ev, ev => View.LayedOut -= ev)
                .Subscribe(_ => SafelyUpdateViewFrames())
                .RegisterWith(this);
      Observable.FromEventPattern(ev => AppDelegate.MainWindowController.Window.DidMove += ev, ev => AppDelegate.MainWindowController.Window.DidMove -= ev)
                .Subscribe(_ => SafelyUpdateViewFrames())
                .RegisterWith(this);
      AppDelegate.MainWindowController.Window.ScreenChanged.Subscribe(_ => SafelyUpdateViewFrames())
                 .RegisterWith(this);

      var hideIntervalSummaryTimer = new IntervalSummaryTimer((show) => ToggleIntervalSummary(show));
      hideIntervalSummaryTimer.RegisterWith(this);

      // Delay emits on a timer scheduler, so ObserveOn brings the callback back to the main thread
      // before any window is shown.
      this.ObservableForProperty(vc => vc.ViewModel.LastIntervalSummaryViewModel.Data)
          .Where(d => d.Value != null)
          .Delay(TimeSpan.FromSeconds(0.5))
          .ObserveOn(RxApp.MainThreadScheduler)
          .Subscribe(_ =>
          {
            hideIntervalSummaryTimer.Start();
            ToggleIntervalSummary(true);
          })
          .RegisterWith(this);

      this.WhenAnyValue(vc => vc.ViewModel.PlotViewModelLeft.TimeAxisPosition)
          .Subscribe(p => View.LeftPlotView.SetRewindPosition(p))
          .RegisterWith(this);

      this.WhenAnyValue(vc => vc.ViewModel.PlotViewModelRight.TimeAxisPosition)
          .Subscribe(p => View.RightPlotView.SetRewindPosition(p))
          .RegisterWith(this);

      // Both rewind buttons follow CanRewind together; false hides both of them.
      this.WhenAnyValue(vc => vc.ViewModel.CanRewind)
          .Subscribe(b =>
          {
            View.LeftPlotView.RewindButton.Hidden = !b;
            View.RightPlotView.RewindButton.Hidden = !b;
          })
          .RegisterWith(this);

      Observable
        .FromEventPattern(h => View.LeftPlotView.RewindButton.Activated += h, h => View.LeftPlotView.RewindButton.Activated -= h)
        .Subscribe(_ => ExecuteRewind())
        .RegisterWith(this);

      Observable
        .FromEventPattern(h => View.RightPlotView.RewindButton.Activated += h, h => View.RightPlotView.RewindButton.Activated -= h)
        .Subscribe(_ => ExecuteRewind())
        .RegisterWith(this);
    }

    /// <summary>
    /// The value exists only while a text overlay window does: the getter returns null without one,
    /// and the setter then drops the value.
    /// </summary>
    public string Text
    {
      get => _textOverlayWindow?.Text;
      set
      {
        if (_textOverlayWindow != null)
        {
          _textOverlayWindow.Text = value;
        }
      }
    }

    protected override void OnViewModelChanged()
    {
      base.OnViewModelChanged();

      // On a null view model the child controllers keep whatever view model they had before.
      if (ViewModel == null)
      {
        return;
      }

      View.MinimalDataViewController.ViewModel = ViewModel;
      View.RampTestOverlayController.ViewModel = ViewModel;

      if (_intervalSummaryWindow != null)
      {
        _intervalSummaryWindow.Controller.ViewModel = ViewModel.LastIntervalSummaryViewModel;
      }
    }

    void ExecuteRewind()
    {
      // Both buttons are hidden right away, before CanRewind next changes.
      ViewModel.Rewind.ExecuteCommand();
      View.LeftPlotView.RewindButton.Hidden = true;
      View.RightPlotView.RewindButton.Hidden = true;
    }

    void CreateOverlayWindows(RideViewMode mode)
    {
      // Any existing overlays are closed first, so a mode switch never leaves old windows open;
      // only TextOverlay creates new ones.
      CloseOverlayWindows();

      if (mode != RideViewMode.TextOverlay)
      {
        return;
      }

      _intervalSummaryWindow = new RideIntervalSummaryWindow
      {
        Controller = {ViewModel = ViewModel.LastIntervalSummaryViewModel}
      };
      // Added as ordered-above child windows, the overlays stay above the main window and move
      // with it.
      AppDelegate.MainWindowController.Window.AddChildWindow(_intervalSummaryWindow, NSWindowOrderingMode.Above);
      _textOverlayWindow = new TextOverlayWindow();
      AppDelegate.MainWindowController.Window.AddChildWindow(_textOverlayWindow, NSWindowOrderingMode.Above);
    }

    void CloseOverlayWindows()
    {
      CloseWindow(_textOverlayWindow);
      CloseWindow(_intervalSummaryWindow);

      // Clearing the fields lets the null checks in the other methods treat the overlays as
      // absent.
      _textOverlayWindow = null;
      _intervalSummaryWindow = null;
    }

    void CloseWindow(NSWindow window)
    {
      // A null window is skipped, and the main window is passed as the close sender.
      window?.PerformClose(AppDelegate.MainWindowController.Window);
    }

    void ToggleIntervalSummary(bool show)
    {
      // In any mode other than TextOverlay this does nothing, including when the timer calls back
      // later.
      if(ViewModel == null || ViewModel.Mode != RideViewMode.TextOverlay)
      {
        return;
      }
      try
      {
        if (show)
        {
          _intervalSummaryWindow?.Show();
        }
        else
        {
          _intervalSummaryWindow?.Hide();
        }
      }
      catch (ObjectDisposedException) { }
    }

    void SafelyUpdateViewFrames()
    {
      try
      {
        _intervalSummaryWindow?.SetWindowFrame();
        _textOverlayWindow?.SetWindowFrame();
      }
      catch (ObjectDisposedException){ }
    }
  }
}
