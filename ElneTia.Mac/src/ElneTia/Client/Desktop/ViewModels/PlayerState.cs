/*
 * Four states a player can be in, from not started to stopped.
 */
namespace ElneTia.Client.Desktop.ViewModels
{
    public enum PlayerState
    {
        NotStarted,
        Waiting,
        Playing,
        Stopped
    }
}
