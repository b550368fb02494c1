/*
 * Sport kinds; PlannedActivityModel carries one of these as its ActivityType.
 */
namespace ElneTia.Model.Enums
{
    public enum ActivityType
    {
        Cycling,
        Running,
        Swimming
    }
}
