using System.IO;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Reads resources embedded in the program's own assembly; null when there is none by that name.
    /// </summary>
    public class EmbeddedResourceService : IEmbeddedResourceService
    {
        public Stream GetManifestResourceStream(string name)
        {
            return typeof(EmbeddedResourceService).Assembly.GetManifestResourceStream(name);
        }
    }
}
