/*
 * Declares Calendar and Notes as empty classes with no members.
 */
namespace ElneTia.Client.Api
{
    public class Calendar { }
    public class Notes { }
}
