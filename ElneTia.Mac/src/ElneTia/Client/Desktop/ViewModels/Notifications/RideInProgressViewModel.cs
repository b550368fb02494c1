using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Offers to resume a ride left in progress or to start a new one; the caller supplies what each
    /// does (ResumeRide, StartNewRide), Close does nothing but close the card.
    /// </summary>
    public class RideInProgressViewModel : ViewModel
    {
        public RideInProgressViewModel(IAccessor accessor) : base(accessor)
        {
            Resume = ReactiveCommand.Create(() => ResumeRide?.Invoke());
            StartNew = ReactiveCommand.Create(() => StartNewRide?.Invoke());
        }

        public Action ResumeRide { get; set; }

        public Action StartNewRide { get; set; }

        public ReactiveCommand<Unit, Unit> Resume { get; }

        public ReactiveCommand<Unit, Unit> StartNew { get; }

        public ReactiveCommand<Unit, Unit> Close { get; } = ReactiveCommand.Create(() => { });
    }
}
