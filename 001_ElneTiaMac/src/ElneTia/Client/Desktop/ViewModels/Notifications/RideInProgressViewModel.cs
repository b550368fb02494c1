using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Offers to resume a ride left in progress or to start a new one; the caller acts on the command chosen.
    /// </summary>
    public class RideInProgressViewModel : ViewModel
    {
        public RideInProgressViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Resume { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> StartNew { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Close { get; } = ReactiveCommand.Create(() => { });
    }
}
