using System.IO;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Reads resources shipped inside the program.
    /// </summary>
    public interface IEmbeddedResourceService
    {
        Stream GetManifestResourceStream(string name);
    }
}
