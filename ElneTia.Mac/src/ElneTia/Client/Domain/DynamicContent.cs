/*
 * An empty class in the client domain, with nothing declared inside it.
 */
namespace ElneTia.Client.Domain
{
    public class DynamicContent
    {
    }
}
