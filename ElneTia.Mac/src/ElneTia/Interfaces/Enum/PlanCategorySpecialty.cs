/*
 * Plan category specialties; each Sp_ member is a separate value from its plain-named counterpart.
 */
namespace ElneTia.Interfaces.Enum
{
    public enum PlanCategorySpecialty
    {
        RoadRacer,
        Triathlete,
        OffRoad,
        OffRoadXc,
        Enthusiast,
        Sp_RoadRacer,
        Sp_Triathlete,
        Sp_OffRoadRider,
        Sp_FitnessEnthusiast
    }
}
