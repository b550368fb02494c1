using System.Linq;
using System.Reflection;

namespace ElneTia.Mac
{
    /// <summary>
    /// Values fixed when the program is built. The SDK appends the source commit to the
    /// informational version as "+commit".
    /// </summary>
    public static class BuildtimeConstants
    {
        public static string CurrentGitCommit { get; } = typeof(BuildtimeConstants).Assembly
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
            .Split('+').Skip(1).FirstOrDefault();
    }
}
