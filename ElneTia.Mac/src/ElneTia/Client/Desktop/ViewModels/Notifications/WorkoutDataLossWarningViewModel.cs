using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Warns that going on loses the workout data; the caller acts on the command chosen.
    /// </summary>
    public class WorkoutDataLossWarningViewModel : ViewModel
    {
        public WorkoutDataLossWarningViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Continue { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
