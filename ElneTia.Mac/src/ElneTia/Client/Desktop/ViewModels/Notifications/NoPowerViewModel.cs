using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Warns that no power source is paired. Ignoring keeps riding; going to pairing ends the ride
    /// (the view controller closes it on the answer) and shows the Devices tab.
    /// </summary>
    public class NoPowerViewModel : ItemViewModel<NoPowerModel>
    {
        public NoPowerViewModel(IAccessor accessor) : base(accessor)
        {
            Model = new NoPowerModel();
            IgnoreNoPowerWarning = ReactiveCommand.Create(() => { Model.IgnoreNoPowerWarning = true; });
            GotoDevicePairing = ReactiveCommand.Create(() =>
            {
                Model.IgnoreNoPowerWarning = false;
                var presentationEngine = Accessor.Get<IPresentationEngine>();
                presentationEngine.Show(RegionNames.Main, presentationEngine.ItemsInRegion(RegionNames.Main).OfType<DevicesViewModel>().First());
            });
        }

        public ReactiveCommand<Unit, Unit> GotoDevicePairing { get; }

        public ReactiveCommand<Unit, Unit> IgnoreNoPowerWarning { get; }
    }
}
