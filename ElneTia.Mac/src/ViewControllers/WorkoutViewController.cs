/*
 * Connects a workout detail screen's AppKit view to its view model once the view has loaded.
 * ViewDidLoad runs the base setup and then builds ReactiveUI bindings. Most are one-way, from view
 * model properties to labels, icon flags, the plot and the tracker readouts. The favorite toggle
 * is bound both ways, and the load button is bound to the Load command. A few values pass through
 * inline converters, and plain observations handle scrolling, tracker placement and tracker width.
 * The favorite button's click also runs the view model's Save command, and the load button pauses
 * the ramp-test video.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Mac.Views;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using AppKit;

namespace ElneTia.Mac.ViewControllers
{
    public class WorkoutViewController : ViewController<WorkoutView, WorkoutViewModel>
    {
        protected override void ViewDidLoad()
        {
            // Base setup runs before any binding below reads View or ViewModel.
            base.ViewDidLoad();

            // BindCommand makes a button click execute Load, and ReactiveUI also follows the
            // command's ability to execute for the button's enabled state.
            this
                .BindCommand(ViewModel, vm => vm.Load, vc => vc.View.SubHeader.LoadButton)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Name, vc => vc.View.Header.Title.StringValue)
                .RegisterWith(this);
            // This binding is two-way, so toggling the button writes IsFavorite back to the view
            // model; the Activated subscription further down then saves it.
            this
                .Bind(ViewModel, vm => vm.IsFavorite, vc => vc.View.Header.FavoriteButton.Checked)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Duration, vc => vc.View.SubHeader.Duration.Value)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.HasPrescribedValues, vc => vc.View.SubHeader.HasPrescribedValues)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Tss, vc => vc.View.SubHeader.Tss.Value)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.IfFormatted, vc => vc.View.SubHeader.If.Value)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.RideCount, vc => vc.View.SubHeader.MyRides.Value)
                .RegisterWith(this);
            // The converter turns true into "Resume Ride" and false into "Load Workout", so the
            // same button either resumes or starts a workout.
            this
                .OneWayBind(ViewModel, vm => vm.IsInProgress, vc => vc.View.SubHeader.LoadButton.Title, null, null,
                            new DelegateBindingTypeConverter<bool, string>(x => x ? "Resume Ride" : "Load Workout"))
                .RegisterWith(this);
            // A null list shows "No Zones", and a list such as ["Z2", "Z3"] becomes "Z2, Z3"; an
            // empty list yields an empty string rather than "No Zones".
            this
                .OneWayBind(ViewModel, vm => vm.Zones, vc => vc.View.Content.ZonesAndIcons.Zones, null, null,
                            new DelegateBindingTypeConverter<System.Collections.Generic.List<string>, string>(x => x == null ? "No Zones" : string.Join(", ", x).Trim()))
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.PlotViewModel.PlotModel, vc => vc.View.Content.PlotView.Model)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Description, vc => vc.View.Content.DescriptionBlock.Content.StringValue)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Goals, vc => vc.View.Content.GoalsBlock.Content.StringValue)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.IsRampTest, vc => vc.View.Content.IsRampTest)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.VideoInstructionLink, vc => vc.View.Content.VideoInstructionLink)
                .RegisterWith(this);

            // The notes icon is switched off once here and has no binding, unlike the other icons
            // in the group.
            View.Content.ZonesAndIcons.IconsGroup.ShowNotes = false;

            this
                .OneWayBind(ViewModel, vm => vm.HasInstructions, vc => vc.View.Content.ZonesAndIcons.IconsGroup.ShowInstructions)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.IsTeam, vc => vc.View.Content.ZonesAndIcons.IconsGroup.ShowTeam)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.IsCustom, vc => vc.View.Content.ZonesAndIcons.IconsGroup.ShowCustom)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.IsVideo, vc => vc.View.Content.ZonesAndIcons.IconsGroup.ShowVideo)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.VideoPublisherName, vc => vc.View.Content.ZonesAndIcons.IconsGroup.VideoToolTip)
                .RegisterWith(this);
            // The team tooltip puts each team on its own line, and a null or empty list gives an
            // empty tooltip.
            this
                .OneWayBind(ViewModel, vm => vm.Teams, vc => vc.View.Content.ZonesAndIcons.IconsGroup.TeamToolTip, null, null,
                            new DelegateBindingTypeConverter<System.Collections.Generic.List<string>, string>(x => x is null || !x.Any() ? string.Empty : string.Join("\n", x).Trim()))
                .RegisterWith(this);
            // HasDescription is derived from the text itself, so a null, empty or whitespace-only
            // description counts as absent, while HasGoals is taken directly from the view model.
            this
                .OneWayBind(ViewModel, vm => vm.Description, vc => vc.View.Content.HasDescription, null, null,
                            new DelegateBindingTypeConverter<string, bool>(x => !string.IsNullOrWhiteSpace(x)))
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.HasGoals, vc => vc.View.Content.HasGoals)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Scheduled, vc => vc.View.Header.NextScheduledDate)
                .RegisterWith(this);

            // Every new plot model scrolls the content back to the top, so a newly shown workout
            // starts at its header.
            this
                .WhenAnyValue(vc => vc.ViewModel.PlotViewModel.PlotModel)
                .Subscribe(_ =>
                {
                    View.Content.ScrollToTop();
                })
                .RegisterWith(this);

            // The tracker position is not bound to a property; each XOffset value is passed
            // unchanged to SetTrackerPosition.
            this
                .WhenAnyValue(vc => vc.ViewModel.Tracker.XOffset)
                .Subscribe(position =>
                {
                    View.Content.PlotView.SetTrackerPosition(position);
                })
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Tracker.Time, vc => vc.View.Content.PlotView.TimeText.StringValue)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Tracker.TargetFtpPercent, vc => vc.View.Content.PlotView.TargetFtpText.StringValue)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Tracker.TargetWatts, vc => vc.View.Content.PlotView.TargetWattsText.StringValue)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Tracker.IntervalDuration, vc => vc.View.Content.PlotView.IntervalDurationText.StringValue)
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.Tracker.IsHidden, vc => vc.View.Content.PlotView.Tracker.Hidden)
                .RegisterWith(this);
            // Each time a Tracker instance is assigned, its TrackerWidth is set to 140 on the view
            // model side, and a null tracker is skipped.
            this
                .WhenAnyValue(vc => vc.ViewModel.Tracker)
                .Subscribe(trackerVM =>
                {
                    if (trackerVM != null)
                    {
                        trackerVM.TrackerWidth = 140;
                    }
                })
                .RegisterWith(this);
            this
                .OneWayBind(ViewModel, vm => vm.RampVideoClickedCommand, vc => vc.View.Content.RampTestVideoBlock.RampVideoClickedCommand)
                .RegisterWith(this);

            // on mac InvokeCommand does not work for setting favorites
            // this is a quick fix that does not require refactoring of bindable command
            Observable.FromEventPattern(h => View.Header.FavoriteButton.Activated += h,
                                h => View.Header.FavoriteButton.Activated -= h)
                .Subscribe(_ =>
                {
                    // Execute returns a cold observable, so the empty Subscribe is what actually
                    // runs Save; its result and any error are not handled here.
                    ViewModel.Save.Execute().Subscribe();
                })
                .RegisterWith(this);

            // This handler is attached directly to the event, alongside the BindCommand binding,
            // so a load click also pauses the ramp-test video.
            View.SubHeader.LoadButton.Activated += (s, a) =>
            {
                View.Content.RampTestVideoBlock.PauseVideo();
            };
        }
    }
}
