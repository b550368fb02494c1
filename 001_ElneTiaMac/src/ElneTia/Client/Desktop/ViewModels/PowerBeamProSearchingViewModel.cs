using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Shown while the trainer is searched for; Cancel stops the search.
    /// </summary>
    public class PowerBeamProSearchingViewModel : ViewModel
    {
        public PowerBeamProSearchingViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
