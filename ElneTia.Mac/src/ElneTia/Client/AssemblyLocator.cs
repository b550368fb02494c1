/*
 * Returns the assembly defining type T, found through its TypeInfo.
 */
using System.Reflection;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client
{
    public class AssemblyLocator : IAssemblyLocator
    {
        public Assembly GetAssembly<T>()
        {
            return typeof(T).GetTypeInfo().Assembly;
        }
    }
}
