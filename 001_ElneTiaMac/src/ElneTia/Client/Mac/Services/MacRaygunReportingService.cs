using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Mac.Services
{
    /// <summary>
    /// Sends failures to the crash-report service.
    /// </summary>
    public class MacRaygunReportingService : IReportingService
    {
        public void Initialize()
        {
            throw new NotImplementedException();
        }

        public void LogAndReport(string source, Exception exception, ReportSeverity severity)
        {
            throw new NotImplementedException();
        }
    }
}
