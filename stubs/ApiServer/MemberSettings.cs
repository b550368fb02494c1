// Stands in for the product's web API: a member's app settings kept on the server.
namespace ApiServer
{
    public class MemberSettings
    {
        public int PowerSmoothingSeconds { get; set; } = 3;
        public bool ShowWorkoutText { get; set; } = true;
        public bool WorkoutTextSounds { get; set; } = true;
        public bool PedalToResume { get; set; } = true;
        public bool IntervalSounds { get; set; } = true;
        /// <summary>0-100.</summary>
        public int SoundVolume { get; set; } = 80;
    }
}
