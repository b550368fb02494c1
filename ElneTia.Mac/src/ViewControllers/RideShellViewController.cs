/*
 * Runs the ride screen shell: it binds the mode, player state and workout name into the title
 * area, and it wires the close button to the view model's Close command. When Close fires, the
 * main window controller closes the ride with the command's programmatic flag. A ride that has
 * started and is the current cached ride is also shown as a minimized tile. While the ride is
 * playing, a half-second poll hides the mouse cursor after three seconds without movement. Each
 * time the view model changes, it is passed down to the child view controllers.
 */
using AppKit;
using CoreGraphics;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
  public class RideShellViewController : ViewController<RideShellView, RideViewModel>
  {
    protected override void ViewDidLoad()
    {
      base.ViewDidLoad();

      this.OneWayBind(ViewModel, vm => vm.Mode, vc => vc.View.Mode)
        .RegisterWith(this);

      this.OneWayBind(ViewModel, vm => vm.State, vc => vc.View.TitleView.CloseButton.PlayerState)
        .RegisterWith(this);

      this.OneWayBind(ViewModel, vm => vm.WorkoutName, vc => vc.View.TitleView.Name)
        .RegisterWith(this);

      this.BindCommand(ViewModel, vm => vm.Close, vc => vc.View.TitleView.CloseButton)
        .RegisterWith(this);

      // Close emits a bool saying whether the close was programmatic, and that flag is passed
      // straight on.
      this.WhenAnyObservable(vc => vc.ViewModel.Close)
        .Subscribe(isProgrammatic => AppDelegate.MainWindowController.CloseRide(ViewModel.Model, isProgrammatic))
        .RegisterWith(this);

      // A started ride still under way when its screen closes stays in the navigation panel as a tile.
      this.WhenAnyObservable(vc => vc.ViewModel.Close)
        .Where(_ => ViewModel.Model?.Player.IsStarted == true && ViewModel.Model == ViewModel.Accessor.Get<RideModelCache>().Current)
        .Subscribe(_ => ViewModel.Accessor.Get<RideMinimizedViewModel>().Show(ViewModel.Accessor.Get<MainContentViewController>().ViewModel, ViewModel))
        .RegisterWith(this);

      // The interval ticks off the main thread, and AppKit cursor calls are then marshalled to the
      // main thread. For example, if the mouse last moved 3.2 s ago, the cursor hides until the
      // next move, so hiding begins within about 3.0–3.5 s of idling.
      Observable.Interval(TimeSpan.FromSeconds(0.5))
        .Where(_ => ViewModel?.State == PlayerState.Playing)
        .ObserveOn(RxApp.MainThreadScheduler).Subscribe(_ =>
        {
          var timeSinceLastMove = CGEventSource.GetSecondsSinceLastEventType(CGEventSourceStateID.CombinedSession, CGEventType.MouseMoved);
          if (timeSinceLastMove >= 3.0)
          {
            NSCursor.SetHiddenUntilMouseMoves(true);
          }
        })
        .RegisterWith(this);

    }

    protected override void OnViewModelChanged()
    {
      // Unlike the minimal controller, there is no null check here, so a null view model is passed
      // on to the children as well.
      base.OnViewModelChanged();

      var minimal = View.MinimalViewController;
      var full = View.FullViewController;
      var control = View.ControlViewController;

      var videoPlayer = View.VideoViewController;
      // The chained assignment gives the minimal view and the video player the same view model
      // instance.
      minimal.ViewModel = videoPlayer.ViewModel = ViewModel;
      full.ViewModel = ViewModel;
      control.ViewModel = ViewModel;
    }
  }
}
