/*
 * An empty domain class; it has no members of any kind.
 */
namespace ElneTia.Client.Domain
{
    public class PlannedActivityGroup
    {
    }
}
