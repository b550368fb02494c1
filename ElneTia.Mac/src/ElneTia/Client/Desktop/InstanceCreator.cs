using System;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// Builds the controllers registered with the presentation engine through their parameterless
    /// constructor.
    /// </summary>
    public static class InstanceCreator
    {
        public static T CreateInstance<T>() where T : class
        {
            return Activator.CreateInstance<T>();
        }
    }
}
