using System;
using System.Reactive;
using ReactiveUI;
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
        }

        public ReactiveCommand<Unit, Unit> LearnMore { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });
    }
}
