/*
 * Plays the alert sound chosen by the Sound value it is given.
 */
namespace ElneTia.Client.Interfaces
{
    public interface ISoundService
    {
        void PlayAlertSound(Sound sound);
    }
}
