namespace ElneTia.Client.Desktop.Interfaces
{
    public interface IPhysicalDeviceModelFactory { }
}
