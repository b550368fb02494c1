/*
 * The member profile the API syncs: identity, contact details, riding figures, the metric
 * preference and nested player settings.
 */
namespace ElneTia.Model.V2
{
    public class MemberModel : SyncModel<int>
    {
        public string Username { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public int Ftp { get; set; }

        public double WeightKg { get; set; }

        public bool IsMetric { get; set; }

        public string Gender { get; set; }

        public int WheelCircumferenceMm { get; set; }

        public string AvatarUrl { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until it is assigned.
        /// </summary>
        public MemberSettingsModel Settings { get; set; }

        public bool IsActive { get; set; }
    }
}
