/*
 * Wires the extend-interval controls of the ride view to RideViewModel once the view loads. The
 * view model's visibility flags are inverted into each control's Hidden property, and its text
 * values feed the button title and the undo labels. The buttons run the view model's commands, and
 * every binding is passed to this controller through RegisterWith.
 */
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class ExtendIntervalViewController : ViewController<ExtendIntervalView, RideViewModel>
    {
        /// <summary>
        /// This runs from the base View setter, so these bindings are made the first time View is
        /// read. OneWayBind then follows later ViewModel assignments through the controller's
        /// PropertyChanged event.
        /// </summary>
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Bindings
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalButton, vc => vc.View.Button.Hidden, show => !show).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalOptions, vc => vc.View.Options.Hidden,
                show =>
                {
                    // Clear mouse over events for Extend button options buttons to avoid stickiness since we hide the buttons after to remove them from the event stack
                    if (View.Options.CancelButton.MouseOver) View.Options.CancelButton.MouseOver = false;
                    if (View.Options.Extend1MinuteButton.MouseOver) View.Options.Extend1MinuteButton.MouseOver = false;
                    if (View.Options.Extend5MinutesButton.MouseOver) View.Options.Extend5MinutesButton.MouseOver = false;
                    if (View.Options.Extend10MinutesButton.MouseOver) View.Options.Extend10MinutesButton.MouseOver = false;
                    // The MouseOver flags are cleared on every change, whether the options are
                    // being shown or hidden, before the negated value is returned.
                    return !show;
                }).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ShowExtendIntervalUndo, vc => vc.View.Undo.Hidden, show => !show).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalButtonText, vc => vc.View.Button.Title).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalUndoDurationText, vc => vc.View.Undo.DurationTextBlock.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ExtendIntervalUndoText, vc => vc.View.Undo.LabelTextBlock.StringValue).RegisterWith(this);

            // Events
            this.BindCommand(ViewModel, vm => vm.OpenExtendIntervalOptionsCommand, vc => vc.View.Button).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.DismissExtendIntervalCommand, vc => vc.View.Options.CancelButton).RegisterWith(this);
            // All three extend buttons share ExtendIntervalCommand and differ only in their
            // constant parameter; clicking Extend5MinutesButton, for example, executes the command
            // with 5.
            this.BindCommand(ViewModel, vm => vm.ExtendIntervalCommand, vc => vc.View.Options.Extend1MinuteButton, Observable.Return(1)).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ExtendIntervalCommand, vc => vc.View.Options.Extend5MinutesButton, Observable.Return(5)).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ExtendIntervalCommand, vc => vc.View.Options.Extend10MinutesButton, Observable.Return(10)).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.UndoExtendIntervalCommand, vc => vc.View.Undo.Button).RegisterWith(this);
        }
    }
}
