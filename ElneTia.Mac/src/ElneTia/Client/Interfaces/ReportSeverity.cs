/*
 * Lists the severities a report can carry; Error is the only one.
 */
namespace ElneTia.Client.Interfaces
{
    public enum ReportSeverity
    {
        Error
    }
}
