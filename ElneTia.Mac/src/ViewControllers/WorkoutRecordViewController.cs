/*
 * Wires a workout record screen to its view model through ReactiveUI bindings once the view has
 * loaded. The header, sub-header stats, chart, workout icons and interval list all follow
 * view-model properties. Edits to the notes text are debounced back into the view model, and Save
 * and Cancel buttons appear while the notes are dirty. Selecting an interval in the list goes
 * through a local SelectedModel that is two-way bound to the view model. A "more options" menu
 * runs view-model commands and shows or hides three of its entries from their CanExecute streams.
 * When the main window's modal closes, the notes are saved and the menu is closed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using AppKit;
using OxyPlot;
using OxyPlot.Xamarin.Mac;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class WorkoutRecordViewController : ViewController<WorkoutRecordView, WorkoutRecordViewModel>
    {
        /// <summary>
        /// Built over the view in ViewDidLoad; the icon bindings further down target its
        /// properties, so it has to exist before they are set up.
        /// </summary>
        private WorkoutIcons WorkoutIcons {get; set;}
		/// <summary>
		/// Sits between the interval list and the view model: list selection writes here, and a
		/// two-way binding keeps it in step with the view model's SelectedInterval.
		/// </summary>
		private SelectedModel SelectedModel {get;} = new SelectedModel();

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Has to run before the bindings that target vc.WorkoutIcons, otherwise they would
            // write to a null object.
            WorkoutIcons = new WorkoutIcons(View);

            this.BindCommand(ViewModel, vm => vm.ViewOnline, vc => vc.View.Header.AnalyzeRideButton)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Name, vc => vc.View.Header.Title.StringValue)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.DateTimeFormatted, vc => vc.View.Header.RiddenOn.StringValue)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.IsOutside, vc => vc.View.Header.FavoriteButton.Hidden)
                .RegisterWith(this);

            this.Bind(ViewModel, vm => vm.IsFavorite, vc => vc.View.Header.FavoriteButton.Checked)
                .RegisterWith(this);

            // A null Notes value is shown as an empty string, so the input never receives null.
            this.WhenAnyValue(vc => vc.ViewModel.Notes).Subscribe(notes =>
            {
                View.Content.NotesInput.StringValue = notes ?? "";
            }).RegisterWith(this);

            // Throttle forwards only the last Changed event after 500 ms of quiet, so typing "abc"
            // quickly sends a single write of "abc". Throttle emits on a timer scheduler, so
            // ObserveOn puts the read of the text field and the view-model write back on the main
            // thread.
            Observable.FromEventPattern(h =>
                    View.Content.NotesInput.Changed += h,
                    h => View.Content.NotesInput.Changed -= h)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => { ViewModel.Notes = View.Content.NotesInput.StringValue; })
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.DurationFormatted, vc => vc.View.SubHeader.Duration.Value)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.NormalizedPowerFormatted, vc => vc.View.SubHeader.Np.Value)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.TssFormatted, vc => vc.View.SubHeader.Tss.Value)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.IntensityFactorFormatted, vc => vc.View.SubHeader.If.Value)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.KjFormatted, vc => vc.View.SubHeader.Kj.Value)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.FtpFormatted, vc => vc.View.SubHeader.Ftp.Value)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.PowerSource, vc => vc.View.SubHeader.PowerSource.Value)
                .RegisterWith(this);

            // This subscription and the next one both follow IsNotesDirty, so Save and Cancel are
            // visible together and only while it is true.
            this.WhenAnyValue(vc => vc.ViewModel.IsNotesDirty).ObserveOn(RxApp.MainThreadScheduler).Subscribe(dirty =>
            {
                View.Content.SaveButton.Hidden = !dirty;
            }).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel.IsNotesDirty).ObserveOn(RxApp.MainThreadScheduler).Subscribe(dirty =>
            {
                View.Content.CancelButton.Hidden = !dirty;
            }).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.PlotViewModel.PlotModel, vc =>
                    vc.View.Content.PlotView.Model)
                .RegisterWith(this);

            // anyConverter is true only for a non-null, non-empty list. stringConverter is false
            // for null or whitespace-only notes. listConverter turns ["A", "B"] into "A, B" and
            // turns a null or empty list into null.
            var anyConverter = new DelegateBindingTypeConverter<System.Collections.Generic.List<string>, bool>(x => x != null && x.Any());
            var stringConverter = new DelegateBindingTypeConverter<string, bool>(x => !string.IsNullOrWhiteSpace(x));
            var listConverter = new DelegateBindingTypeConverter<System.Collections.Generic.List<string>, string>(x => x == null || !x.Any() ? null : string.Join(", ", x));

            this.OneWayBind(ViewModel, vm => vm.IsCustom, vc => vc.WorkoutIcons.IsCustom)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.IsVideo, vc => vc.WorkoutIcons.IsVideo)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Notes, vc => vc.WorkoutIcons.HasNotes, vmToViewConverterOverride: stringConverter)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Teams, vc => vc.WorkoutIcons.IsTeam, vmToViewConverterOverride: anyConverter)
                .RegisterWith(this);

            // Set once to a fixed value rather than bound to the view model.
            this.WorkoutIcons.HasInstructions = false;

            this.OneWayBind(ViewModel, vm => vm.VideoPublisherName, vc => vc.WorkoutIcons.VideoTooltip)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Teams, vc => vc.WorkoutIcons.TeamTooltip, vmToViewConverterOverride: listConverter)
                .RegisterWith(this);

            // Null interval collections are skipped. Each non-null collection replaces the table's
            // items with a derived collection, and the table is reloaded to show it.
            this.WhenAnyValue(vc => vc.ViewModel.Intervals)
                .Where(x => x != null)
                .Subscribe(_ =>
                {
                    View.Content.IntervalsView.Items = ViewModel.Intervals.CreateDerivedCollection(x => x);
                    View.Content.IntervalsView.ReloadData();
                }).RegisterWith(this);

            // Scrolls the content to the top before recording the selection. The cast expects
            // every list item to be an IntervalModel.
            Observable.FromEventPattern<ListEventArgs>(h =>
                    View.Content.IntervalsView.ItemSelected += h,
                    h => View.Content.IntervalsView.ItemSelected -= h)
                .Subscribe(args =>
                {
                    View.Content.ScrollToTop();
                    SelectedModel.SelectedInterval = (IntervalModel) args.EventArgs.Item;
                }).RegisterWith(this);
            
            // Two-way binding, so a selection set on the view model also reaches SelectedModel,
            // and a list click reaches the view model.
            this.Bind(ViewModel, vm => vm.SelectedInterval, vc => vc.SelectedModel.SelectedInterval)
                .RegisterWith(this);
            
            // Configure more option selections.
            View.SubHeader.MoreOptions.AddItem("Load Workout", () => ViewModel.Ride.ExecuteCommand(null));
            // Every item runs its command with a null parameter. The titles also act as keys for
            // ShowOption and HideOption below, so they must match exactly.
            View.SubHeader.MoreOptions.AddItem("Re-sync Ride", () => ViewModel.Resync.ExecuteCommand(null));
            View.SubHeader.MoreOptions.AddItem("View Ride Online", () => ViewModel.ViewOnline.ExecuteCommand(null));
            View.SubHeader.MoreOptions.AddItem("Download", () => ViewModel.Download.ExecuteCommand(null));
            View.SubHeader.MoreOptions.AddItem("Resume Ride", () => ViewModel.Resume.ExecuteCommand(null));
            View.SubHeader.MoreOptions.AddItem("Delete Ride", () => ViewModel.Delete.ExecuteCommand(null));

            // Update available options.
            this.WhenAnyObservable(vc => vc.ViewModel.Ride.CanExecute).Subscribe(canExecute =>
            {
                // Only Load Workout, Re-sync Ride and Resume Ride are toggled from CanExecute. The
                // other three entries are not shown or hidden here.
                if (canExecute)
                {
                    View.SubHeader.MoreOptions.ShowOption("Load Workout");
                }
                else
                {
                    View.SubHeader.MoreOptions.HideOption("Load Workout");
                }
            }).RegisterWith(this);
            this.WhenAnyObservable(vc => vc.ViewModel.Resync.CanExecute).Subscribe(canExecute =>
            {
                if (canExecute)
                {
                    View.SubHeader.MoreOptions.ShowOption("Re-sync Ride");
                }
                else
                {
                    View.SubHeader.MoreOptions.HideOption("Re-sync Ride");
                }
            }).RegisterWith(this);
            this.WhenAnyObservable(vc => vc.ViewModel.Resume.CanExecute).Subscribe(canExecute =>
            {
                if (canExecute)
                {
                    View.SubHeader.MoreOptions.ShowOption("Resume Ride");
                }
                else
                {
                    View.SubHeader.MoreOptions.HideOption("Resume Ride");
                }
            }).RegisterWith(this);

            // Re-lays out the view whenever any of these six values changes, including the first
            // values WhenAnyValue emits on subscription.
            this.WhenAnyValue(vc => vc.ViewModel.DurationFormatted, vc => vc.ViewModel.Name, vc => vc.ViewModel.NormalizedPowerFormatted, vc => vc.ViewModel.TssFormatted, vc => vc.ViewModel.IntensityFactorFormatted, vc => vc.ViewModel.FtpFormatted)
                .Subscribe(_ =>
                {
                    View.Layout();
                })
                .RegisterWith(this);

            // After saving, MakeFirstResponder(null) takes keyboard focus away from the notes
            // input.
            Observable.FromEventPattern(ev => View.Content.SaveButton.Activated += ev, ev => View.Content.SaveButton.Activated -= ev)
                      .Subscribe(_ =>
                      {
                          ViewModel.SaveNotes.ExecuteCommand(null);
                          AppDelegate.MainWindowController.Window.MakeFirstResponder(null);
                      });
            Observable.FromEventPattern(ev => View.Content.CancelButton.Activated += ev, ev => View.Content.CancelButton.Activated -= ev)
                      .Subscribe(_ =>
                      {
                          // Cancel also clears focus, in the same order as Save: command first,
                          // then focus.
                          ViewModel.CancelNotes.ExecuteCommand(null);
                          AppDelegate.MainWindowController.Window.MakeFirstResponder(null);
                      });
            
            // The close event is observed on the task pool, so both UI actions are sent back to
            // the main thread. The null check on ViewModel skips the save when no view model is
            // set. The menu is closed so it does not outlive the modal.
            AppDelegate.MainWindowController.Window.ModalClosing.ObserveOn(RxApp.TaskpoolScheduler).Subscribe(_ =>
            {
                AppDelegate.BeginInvokeOnMainThread(() => ViewModel?.SaveNotes.ExecuteCommand(null));
                AppDelegate.BeginInvokeOnMainThread(() => View.SubHeader.MoreOptions.Close());
            }).RegisterWith(this);
        }

        /// <summary>
        /// Each time the view appears, the content scrolls back to the top, not only on the first
        /// load.
        /// </summary>
        public override void WillAppear()
        {
            base.WillAppear();
            View.Content.ScrollToTop();
        }
    }
}
