using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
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
            Cancel = ReactiveCommand.Create(() => Accessor.Get<IDeviceAutoconnector>().CancelTrainerSearch());
        }

        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
