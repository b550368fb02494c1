using System;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Sends failures to the crash-report service.
    /// </summary>
    public interface IReportingService
    {
        void Initialize();

        void LogAndReport(string source, Exception exception, ReportSeverity severity);
    }
}
