using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Tells that the ANT+ stick of the first generation is not supported.
    /// </summary>
    public class NotificationAntUsbOneViewModel : ViewModel
    {
        public NotificationAntUsbOneViewModel(IAccessor accessor) : base(accessor)
        {
            LearnMore = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().Open("https://www.training-service.example/ant-usb"));
        }

        public ReactiveCommand<Unit, Unit> LearnMore { get; }
    }
}
