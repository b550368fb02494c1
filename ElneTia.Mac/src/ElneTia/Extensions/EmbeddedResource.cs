using System.IO;
using System.Reflection;

namespace ElneTia.Extensions
{
    /// <summary>
    /// One resource embedded in an assembly, named by its file name within its folder.
    /// </summary>
    public class EmbeddedResource
    {
        private readonly Assembly _assembly;
        private readonly string _resourceName;

        public EmbeddedResource(Assembly assembly, string resourceName, string name)
        {
            _assembly = assembly;
            _resourceName = resourceName;
            Name = name;
        }

        public string Name { get; }

        public Stream GetStream()
        {
            return _assembly.GetManifestResourceStream(_resourceName);
        }
    }
}
