using System;
using System.Reactive.Linq;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Listeners
{
    /// <summary>
    /// Beeps up or down as each interval begins and chimes as a coach text appears, as the
    /// member's settings ask; the sound service plays them at the member's volume.
    /// </summary>
    public class RideServiceSoundListener : IRideServiceListener
    {
        readonly IAccessor _accessor;

        public RideServiceSoundListener(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public void Initialize(IRideService rideService)
        {
            rideService.CurrentPlayer
                .Where(player => player != null)
                .Select(player => player.IntervalChanged.Where(x => x.Previous != null && Member.IntervalSounds)
                    .Select(x => x.Next.StartTarget >= x.Previous.EndTarget ? Sound.Up : Sound.Down)
                    .Merge(player.TextShown.Where(_ => Member.WorkoutTextSounds).Select(_ => Sound.WorkoutText)))
                .Switch()
                .Subscribe(sound => _accessor.Get<ISoundService>().PlayAlertSound(sound));
        }

        Domain.Member Member => _accessor.Get<IMemberService>().CurrentMember;
    }
}
