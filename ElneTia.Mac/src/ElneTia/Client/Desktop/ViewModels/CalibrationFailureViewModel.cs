using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Reports a failed calibration; the caller acts on the command chosen.
    /// </summary>
    public class CalibrationFailureViewModel : ViewModel
    {
        public CalibrationFailureViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> TryAgain { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
