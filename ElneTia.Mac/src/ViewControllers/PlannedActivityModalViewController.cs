/*
 * Shows a planned activity in a modal. Its notes, name, distance, duration, TSS, date and the
 * completed and in-past flags are bound one way from the view model into the view. The edit button
 * runs the open-online command. The view's metric flag follows the current member's IsMetric value
 * from the shared member cache. Every binding and subscription here is passed to RegisterWith on
 * the controller.
 */
using System;
using System.Reactive.Linq;

using ReactiveUI;

using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class PlannedActivityModalViewController : ViewController<PlannedActivityModalView, PlannedActivityViewModel>
    {
        /// <summary>
        /// Called when the view loads
        /// </summary>
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
            // Bind the notes text
            this.OneWayBind(ViewModel,
                    x => x.DisplayNotes,
                    x => x.View.Text,
                    text => text ?? string.Empty)
                .RegisterWith(this);
            
            // Bind the title text
            this.OneWayBind(ViewModel,
                    x => x.Model.Name,
                    x => x.View.Title,
                    title => title ?? string.Empty)
                .RegisterWith(this);
    
            // Distance, duration, TSS and date go to the view with no converter, so any formatting
            // is left to the view's own properties.
            this.OneWayBind(ViewModel, x => x.Distance, x => x.View.Distance)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, x => x.Duration, x => x.View.Duration)
                .RegisterWith(this);

            this.OneWayBind(ViewModel, x => x.Tss, x => x.View.Tss)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, x => x.Date, x => x.View.Date)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, x => x.IsCompleted, x => x.View.IsCompleted)
                .RegisterWith(this);
            
            this.OneWayBind(ViewModel, x => x.IsInPast, x => x.View.IsInPast)
                .RegisterWith(this);
                        
            // Bind the "edit" button
            this.BindCommand(ViewModel, x => x.OpenOnlineCommand,
                x => x.View.EditButton)
                .RegisterWith(this);
            
            // Changes from the member cache are moved onto the main thread scheduler before
            // View.IsMetric is set, because AppKit views may only be updated on the main thread.
            AppDelegate.Accessor.Get<MemberModelCache>()
                .WhenAnyValue(x => x.Current.IsMetric)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x => View.IsMetric = x)
                .RegisterWith(this);
        }
    }
}
