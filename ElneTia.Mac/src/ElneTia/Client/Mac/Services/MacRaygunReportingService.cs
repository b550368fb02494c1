/*
 * Writes each reported exception to the file log. Once Initialize has built the Raygun client, it
 * also sends the exception there, tagged with its source and severity and carrying the system's
 * log attributes as custom data. A report made before Initialize reaches only the file log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using Mindscape.Raygun4Net;

namespace ElneTia.Client.Mac.Services
{
    /// <summary>
    /// Sends failures to the crash-report service.
    /// </summary>
    public class MacRaygunReportingService : IReportingService
    {
        private const string ApiKey = "elnetia-mac";
        private readonly ISystemInfoProvider _systemInfoProvider;
        private readonly IFileLogger _fileLogger;
        private RaygunClient _client;

        public MacRaygunReportingService(ISystemInfoProvider systemInfoProvider, IFileLogger fileLogger)
        {
            _systemInfoProvider = systemInfoProvider ?? throw new ArgumentNullException(nameof(systemInfoProvider));
            _fileLogger = fileLogger ?? throw new ArgumentNullException(nameof(fileLogger));
        }

        public void Initialize()
        {
            // Every report sent through this client carries the app's displayable version.
            _client = new RaygunClient(ApiKey) { ApplicationVersion = _systemInfoProvider.DisplayableVersion };
        }

        public void LogAndReport(string source, Exception exception, ReportSeverity severity)
        {
            _fileLogger.WriteLine($"{severity}: {exception}", source);
            // Because of the null-conditional on _client, a report made before Initialize is only
            // logged to the file and throws nothing.
            _client?.Send(exception, new List<string> { source, severity.ToString() },
                _systemInfoProvider.GetLogAttributes().ToDictionary(x => x.Key, x => x.Value));
        }
    }
}
