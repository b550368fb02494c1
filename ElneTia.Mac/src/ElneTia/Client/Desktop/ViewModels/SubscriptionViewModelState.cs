/*
 * Lists the subscription screen's states, from loading to canceling.
 */
namespace ElneTia.Client.Desktop.ViewModels
{
    public enum SubscriptionViewModelState
    {
        Loading,
        Unauthorized,
        Authorized,
        Changing,
        Canceling
    }
}
