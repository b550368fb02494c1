/*
 * Opens URLs in the system's default handler through NSWorkspace, and gives the shared URL service
 * "Mac" as its UtmMedium.
 */
using System;
using System.Diagnostics;
using AppKit;
using Foundation;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;

namespace ElneTia.Mac.Services
{
    public class UrlService : Client.Services.UrlService
    {
        public UrlService(IMemberService memberService)
            : base(memberService)
        { }

        protected override string UtmMedium => "Mac";

        public override void Open(string url)
        {
            // Null, empty and whitespace-only URLs are rejected before any NSUrl is built.
            if (string.IsNullOrWhiteSpace(url)) throw new ArgumentNullException(nameof(url));
            NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(url));
        }
    }
}
