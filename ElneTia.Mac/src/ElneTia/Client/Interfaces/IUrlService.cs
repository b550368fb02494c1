namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Opens the service's web pages.
    /// </summary>
    public interface IUrlService
    {
        void OpenHelpCenter();

        void Open(string url);

        void OpenForgotUsername();

        void OpenResetPassword();

        void OpenRenew();

        void OpenSignUp();

        /// <summary>
        /// The calendar online, or the page of one of its items ("annotations/3") when given.
        /// </summary>
        void OpenCalendar(string item = null);

        void OpenPlan(int planId);

        /// <summary>
        /// The teams page, where the member finds and joins teams.
        /// </summary>
        void OpenTeams();

        /// <summary>
        /// The download page of the workout creator app.
        /// </summary>
        void OpenWorkoutCreatorDownload();

        void OpenHome();

        void OpenPodcast();

        void OpenBlog();

        void OpenSupportRequest();
    }
}
