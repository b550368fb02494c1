/*
 * Declares LogLine, a class with no members or behavior.
 */
namespace ElneTia.Client.Reporting
{
    public class LogLine { }
}
