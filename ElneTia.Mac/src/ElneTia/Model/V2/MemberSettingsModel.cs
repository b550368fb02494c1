/*
 * Settings nested in a MemberModel: workout text, sound and resume switches, a power smoothing
 * length in seconds, and a volume.
 */
namespace ElneTia.Model.V2
{
    public class MemberSettingsModel
    {
        public int PowerSmoothingSeconds { get; set; }

        public bool ShowWorkoutText { get; set; }

        public bool WorkoutTextSounds { get; set; }

        public bool PedalToResume { get; set; }

        public bool IntervalSounds { get; set; }

        /// <summary>
        /// From 0 to 100.
        /// </summary>
        public int SoundVolume { get; set; }
    }
}
