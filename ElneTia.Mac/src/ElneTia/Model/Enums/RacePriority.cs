/*
 * Race priority levels A, B and C; None comes first, so it is the default value.
 */
namespace ElneTia.Model.Enums
{
    public enum RacePriority
    {
        None,
        A,
        B,
        C
    }
}
