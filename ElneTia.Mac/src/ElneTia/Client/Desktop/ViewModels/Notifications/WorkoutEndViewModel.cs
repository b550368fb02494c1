using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Asks at the end of a workout whether to save or discard the ride; the ride's owner acts on the command chosen.
    /// </summary>
    public class WorkoutEndViewModel : ViewModel
    {
        public WorkoutEndViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Save { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Discard { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
