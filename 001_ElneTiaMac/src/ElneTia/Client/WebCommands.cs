using System;
using System.Windows.Input;

namespace ElneTia.Client
{
    /// <summary>
    /// Commands that open the service's web pages. Set up once by Initialize.
    /// </summary>
    public static class WebCommands
    {
        public static ICommand ViewDisclaimer { get; private set; }

        public static ICommand ViewPrivacyPolicy { get; private set; }

        public static ICommand ViewRefundPolicy { get; private set; }

        public static ICommand ViewTermsAndConditions { get; private set; }

        public static void Initialize(IAccessor accessor)
        {
            throw new NotImplementedException();
        }
    }
}
