/*
 * Contract for removing HTML markup from a string, returning plain text.
 */
namespace ElneTia.Interfaces
{
    public interface ITextService
    {
        string StripHtml(string html);
    }
}
