/*
 * Builds links to pages of one website and hands them to the platform's Open, which each subclass
 * supplies along with UtmMedium. Each public Open method gives only a path; OpenPage puts that
 * path after the site root and adds a query naming the app as the source and the subclass's
 * UtmMedium as the medium.
 */
using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Opens the service's web pages; the platform says how a URL is opened.
    /// </summary>
    public abstract class UrlService : IUrlService
    {
        private const string WebsiteUrl = "https://www.training-service.example/";

        protected UrlService(IMemberService memberService)
        {
            MemberService = memberService ?? throw new ArgumentNullException(nameof(memberService));
        }

        protected IMemberService MemberService { get; }

        protected abstract string UtmMedium { get; }

        public abstract void Open(string url);

        public void OpenForgotUsername() => OpenPage("forgot-username");

        public void OpenResetPassword() => OpenPage("reset-password");

        public void OpenRenew() => OpenPage("renew");

        public void OpenSignUp() => OpenPage("signup");

        /// <summary>
        /// A null item opens the calendar itself; any other string, even an empty one, is appended
        /// as given after "calendar/".
        /// </summary>
        public void OpenCalendar(string item = null) => OpenPage(item == null ? "calendar" : "calendar/" + item);

        public void OpenPlan(int planId) => OpenPage($"plans/{planId}");

        public void OpenTeams() => OpenPage("teams");

        public void OpenWorkoutCreatorDownload() => OpenPage("workout-creator");

        /// <summary>
        /// The empty path puts the query straight after the site root.
        /// </summary>
        public void OpenHome() => OpenPage(string.Empty);

        public void OpenPodcast() => OpenPage("podcast");

        public void OpenBlog() => OpenPage("blog");

        public void OpenSupportRequest() => OpenPage("support/request");

        /// <summary>
        /// A page of the service's website, tagged with where the link was opened from.
        /// </summary>
        private void OpenPage(string path)
        {
            // With a UtmMedium of "m", OpenPlan(42) gives the site root followed by
            // "plans/42?utm_source=app&utm_medium=m".
            Open($"{WebsiteUrl}{path}?utm_source=app&utm_medium={UtmMedium}");
        }

        public void OpenHelpCenter() => OpenPage("help");
    }
}
