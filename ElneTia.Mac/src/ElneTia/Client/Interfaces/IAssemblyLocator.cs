using System.Reflection;

namespace ElneTia.Client.Interfaces
{
    public interface IAssemblyLocator
    {
        /// <summary>
        /// The assembly that holds type T.
        /// </summary>
        Assembly GetAssembly<T>();
    }
}
