using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Reports a successful calibration; the caller acts on the command chosen.
    /// </summary>
    public class CalibrationSuccessViewModel : ViewModel
    {
        public CalibrationSuccessViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Accept { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Retry { get; } = ReactiveCommand.Create(() => { });
    }
}
