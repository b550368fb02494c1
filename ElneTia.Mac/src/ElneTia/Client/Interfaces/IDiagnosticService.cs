/*
 * Declares one call, StartStatLogging, taking no arguments and returning nothing.
 */
namespace ElneTia.Client.Interfaces
{
    public interface IDiagnosticService
    {
        void StartStatLogging();
    }
}
