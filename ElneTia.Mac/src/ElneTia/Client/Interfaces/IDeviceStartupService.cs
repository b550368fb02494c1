/*
 * Declares a single parameterless Initialize call that returns nothing.
 */
namespace ElneTia.Client.Interfaces
{
    public interface IDeviceStartupService
    {
        void Initialize();
    }
}
