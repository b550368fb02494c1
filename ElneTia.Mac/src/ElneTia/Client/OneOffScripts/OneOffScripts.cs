using System.IO;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.OneOffScripts
{
    public interface IOneOffScript
    {
        void Run();
    }

    /// <summary>
    /// Outdoor rides' map pictures were saved as "{record id}" with no extension; the new format
    /// is "{record id}.png".
    /// </summary>
    public class RenameOutdoorRideImageFilesToNewFormat : IOneOffScript
    {
        public void Run()
        {
            var folder = "OutdoorRideImages".ToDirectoryInfo();
            if (!folder.Exists)
            {
                return;
            }

            foreach (var file in folder.GetFiles())
            {
                if (file.Extension == "")
                {
                    file.MoveTo(Path.Combine(folder.FullName, file.Name + ".png"));
                }
            }
        }
    }
}
