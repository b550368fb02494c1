/*
 * An empty class in the client domain namespace; it declares no members.
 */
namespace ElneTia.Client.Domain
{
    public class AntManufacturer
    {
    }
}
