/*
 * Connects a ramp-test overlay and its three sub-overlays (cooldown, complete and welcome) to a
 * ride view model. Buttons run view model commands, boolean flags drive which overlays are hidden,
 * and the pedal-to-play label text and collapsed state are copied into every sub-overlay. Each
 * binding is registered with this controller through RegisterWith.
 */
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using static ElneTia.Mac.Views.RideMinimalView;

namespace ElneTia.Mac.ViewControllers
{
    public class RampTestMinimalOverlayViewController : ViewController<RampTestMinimalOverlay, RideViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
            // PlayPause backs three buttons: start cooldown, resume test and start test. Whichever
            // sub-overlay is showing, its button runs the same command.
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.CooldownOverlay.StartCooldownButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.CompleteOverlay.ResumeTestButton)
                .RegisterWith(this);
            
            // FinishTestButton is the only button here bound to a command other than PlayPause.
            this.BindCommand(ViewModel, vm => vm.FinishRampTest, vc => vc.View.CompleteOverlay.FinishTestButton)
                .RegisterWith(this);
            
            this.BindCommand(ViewModel, vm => vm.PlayPause, vc => vc.View.WelcomeOverlay.StartTestButton)
                .RegisterWith(this);

            // EndWorkout flows one way from the view model into the cooldown overlay's EndTest
            // property.
            this.OneWayBind(ViewModel, vm => vm.EndWorkout, vc => vc.View.CooldownOverlay.EndTest)
                .RegisterWith(this);

            // Each visibility flag is inverted to set Hidden, so true shows the view. In AppKit a
            // hidden view also hides its subviews, so this outer flag hides all three sub-overlays
            // whatever their own flags say.
            this.OneWayBind(ViewModel, vm => vm.IsRampTestOverlayVisible, vc => vc.View.Hidden, isVisible => !isVisible)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.IsRampTestCooldownOverlayVisible, vc => vc.View.CooldownOverlay.Hidden, isVisible => !isVisible)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.IsRampTestCompleteOverlayVisible, vc => vc.View.CompleteOverlay.Hidden, isVisible => !isVisible)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.IsRampTestWelcomeOverlayVisible, vc => vc.View.WelcomeOverlay.Hidden, isVisible => !isVisible)
                .RegisterWith(this);

            // The same label text is copied into all three sub-overlays, so whichever one is
            // visible shows the current text.
            this.OneWayBind(ViewModel, vm => vm.PedalToPlayLabelText, vc => vc.View.CooldownOverlay.PedalToPlayLabel.StringValue)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.PedalToPlayLabelText, vc => vc.View.CompleteOverlay.PedalToPlayLabel.StringValue)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.PedalToPlayLabelText, vc => vc.View.WelcomeOverlay.PedalToPlayLabel.StringValue)
                .RegisterWith(this);
            
            // CanPedalToPlay is inverted. When it is false, IsPedalToPlayLabelCollapsed becomes
            // true on each sub-overlay.
            this.OneWayBind(ViewModel, vm => vm.CanPedalToPlay, vc => vc.View.CooldownOverlay.IsPedalToPlayLabelCollapsed, canPedalToPlay => !canPedalToPlay)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.CanPedalToPlay, vc => vc.View.CompleteOverlay.IsPedalToPlayLabelCollapsed, canPedalToPlay => !canPedalToPlay)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.CanPedalToPlay, vc => vc.View.WelcomeOverlay.IsPedalToPlayLabelCollapsed, canPedalToPlay => !canPedalToPlay)
                .RegisterWith(this);
        }
    }
}
