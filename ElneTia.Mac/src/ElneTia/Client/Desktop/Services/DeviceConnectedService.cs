/*
 * Initialize subscribes to two device-layer properties and turns their changes into notification
 * cards through the presentation engine; the searching card it adds is kept so that the same
 * instance can be removed later.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Follows the device layer and tells the member: the unsupported ANT+ stick card, and the
    /// card shown while a paired trainer is searched for.
    /// </summary>
    public class DeviceConnectedService
    {
        readonly IAccessor _accessor;
        /// <summary>
        /// The card from the latest Add while searching; null until the first search starts.
        /// </summary>
        PowerBeamProSearchingViewModel _searchingCard;

        public DeviceConnectedService(IAccessor accessor)
        {
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        public void Initialize()
        {
            var presentationEngine = _accessor.Get<IPresentationEngine>();
            // Because of DistinctUntilChanged and the true-only filter, the ANT+ card is added
            // once for each change from false to true, not for every repeated value.
            _accessor.Get<IDeviceService>().WhenAnyValue(x => x.AntUsbOneDetected).DistinctUntilChanged().Where(x => x)
                .Subscribe(_ => presentationEngine.Add<NotificationAntUsbOneViewModel>(RegionNames.Notification));

            _accessor.Get<IDeviceAutoconnector>().WhenAnyValue(x => x.IsSearchingForTrainer).DistinctUntilChanged().Subscribe(searching =>
            {
                if (searching)
                    _searchingCard = presentationEngine.Add<PowerBeamProSearchingViewModel>(RegionNames.Notification);
                else if (_searchingCard != null)
                    presentationEngine.Remove(RegionNames.Notification, _searchingCard);
            });
        }
    }
}
