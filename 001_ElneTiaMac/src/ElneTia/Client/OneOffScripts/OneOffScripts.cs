namespace ElneTia.Client.OneOffScripts
{
    public interface IOneOffScript { }
    public class RenameOutdoorRideImageFilesToNewFormat : IOneOffScript { }
}
