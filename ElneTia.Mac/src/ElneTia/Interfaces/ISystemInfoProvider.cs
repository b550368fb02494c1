using System.Collections.Generic;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// Describes the running build and the computer it runs on.
    /// </summary>
    public interface ISystemInfoProvider
    {
        string DeviceName { get; }

        string DisplayableVersion { get; }

        string Os { get; }

        string Platform { get; }

        IDictionary<string, string> GetLogAttributes();
    }
}
