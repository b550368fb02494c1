/*
 * A view controller that also carries a settable view model.
 */
using ElneTia.Client.Desktop;

namespace ElneTia.Mac.ViewControllers
{
    public interface IModeledViewController : IViewController
    {
        ViewModel ViewModel { get; set; }
    }
}
