/*
 * Exposes four static commands that open pages of the service's website; they stay null until
 * Initialize builds them.
 */
using System;
using System.Windows.Input;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ReactiveUI;

namespace ElneTia.Client
{
    /// <summary>
    /// Commands that open the service's web pages. Set up once by Initialize.
    /// </summary>
    public static class WebCommands
    {
        private const string WebsiteUrl = "https://www.training-service.example/";

        public static ICommand ViewDisclaimer { get; private set; }

        public static ICommand ViewPrivacyPolicy { get; private set; }

        public static ICommand ViewRefundPolicy { get; private set; }

        public static ICommand ViewTermsAndConditions { get; private set; }

        public static void Initialize(IAccessor accessor)
        {
            if (accessor == null) throw new ArgumentNullException(nameof(accessor));

            ViewDisclaimer = Open(accessor, "disclaimer");
            ViewPrivacyPolicy = Open(accessor, "privacy");
            ViewRefundPolicy = Open(accessor, "refunds");
            ViewTermsAndConditions = Open(accessor, "terms");
        }

        private static ICommand Open(IAccessor accessor, string page)
        {
            // The URL service is looked up each time a command runs, not when it is built, and the
            // page name is appended to the site root.
            return ReactiveCommand.Create(() => accessor.Get<IUrlService>().Open(WebsiteUrl + page));
        }
    }
}
