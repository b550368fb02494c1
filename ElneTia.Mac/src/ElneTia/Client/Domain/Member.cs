using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class Member : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Username { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public double WeightKg { get; set; }

        public int Ftp { get; set; }

        public bool IsMetric { get; set; }

        /// <summary>
        /// Male, Female or Unspecified, as the API names them.
        /// </summary>
        public string Gender { get; set; }

        public int WheelCircumferenceMm { get; set; }

        public int PowerSmoothingSeconds { get; set; }

        public bool ShowWorkoutText { get; set; }

        public bool WorkoutTextSounds { get; set; }

        public bool PedalToResume { get; set; }

        public bool IntervalSounds { get; set; }

        /// <summary>
        /// Volume of the interval beeps, from 0 (silent) to 1 (full).
        /// </summary>
        public double IntervalBeepVolume { get; set; }
    }
}
