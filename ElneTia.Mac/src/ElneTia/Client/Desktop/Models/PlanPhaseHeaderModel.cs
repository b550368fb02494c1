using ElneTia.Interfaces.Enum;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The bar over a plan: its phase and rider type.
    /// </summary>
    public class PlanPhaseHeaderModel
    {
        public string PhaseDisplayNameUpper { get; set; }

        public string RiderTypeDisplayNameUpper { get; set; }

        public PlanCategorySpecialty Specialty { get; set; }

        public bool IsBase { get; set; }

        public bool IsBuild { get; set; }

        public bool IsSpecialty { get; set; }

        public bool IsArchive { get; set; }
    }
}
