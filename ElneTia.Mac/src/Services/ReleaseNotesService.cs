using ElneTia.Client.Interfaces;

namespace ElneTia.Mac.Services
{
    /// <summary>
    /// Release notes are never shown on the Mac, and the text is always empty.
    /// </summary>
    public class ReleaseNotesService : IReleaseNotesService
    {
        /// <summary>
        /// Gets the release notes.
        /// </summary>
        public string GetReleaseNotes()
        {
            return string.Empty;
        }

        /// <summary>
        /// Whether or not the app should show the release notes.
        /// </summary>
        /// <returns></returns>
        public bool ShouldShowReleaseNotes()
        {
            return false;
        }
    }
}
