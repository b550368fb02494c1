/*
 * Declares an empty domain class; it holds no data and no behaviour.
 */
namespace ElneTia.Client.Domain
{
    public class DeviceDetail
    {
    }
}
