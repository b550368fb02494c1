using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Opens the service's web pages; the platform says how a URL is opened.
    /// </summary>
    public abstract class UrlService : IUrlService
    {
        protected UrlService(IMemberService memberService)
        {
            MemberService = memberService ?? throw new ArgumentNullException(nameof(memberService));
        }

        protected IMemberService MemberService { get; }

        protected abstract string UtmMedium { get; }

        public abstract void Open(string url);

        public void OpenHelpCenter()
        {
            throw new NotImplementedException();
        }
    }
}
