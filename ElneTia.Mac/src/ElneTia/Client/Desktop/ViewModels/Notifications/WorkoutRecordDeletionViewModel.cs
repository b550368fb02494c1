using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Asks to confirm deleting a workout record; the caller deletes on Delete.
    /// </summary>
    public class WorkoutRecordDeletionViewModel : ViewModel
    {
        public WorkoutRecordDeletionViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Delete { get; } = ReactiveCommand.Create(() => { });
    }
}
