using System.Linq;
using System.Reflection;

namespace ElneTia.Extensions
{
    public static class ResourceLoader
    {
        /// <summary>
        /// The resources embedded under a folder, e.g. "Domain/Updates" gives the resource
        /// "Domain/Updates/1.sql" named "1.sql". Subfolders are not included.
        /// </summary>
        public static EmbeddedResource[] GetEmbeddedResources(Assembly assembly, string folder)
        {
            var prefix = folder.TrimEnd('/') + "/";
            return assembly.GetManifestResourceNames()
                .Where(x => x.StartsWith(prefix) && x.IndexOf('/', prefix.Length) < 0)
                .Select(x => new EmbeddedResource(assembly, x, x.Substring(prefix.Length)))
                .ToArray();
        }
    }
}
