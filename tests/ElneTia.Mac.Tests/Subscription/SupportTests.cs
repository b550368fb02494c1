using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.Subscription
{
    /// <summary>
    /// The support panel's links each open their page (the stand-in writes "open: ADDRESS"). Reads standard
    /// output, so it runs with the other such tests.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class SupportTests
    {
        [Fact]
        public async Task Each_support_link_opens_its_page()
        {
            using var host = new SignInHost("http://localhost:1/");
            // The program sets these up at start (TinyIoCConfig); the shell's tests may have done so already.
            if (WebCommands.ViewDisclaimer == null)
                WebCommands.Initialize(host.Get<IAccessor>());
            var support = host.Get<SupportViewModel>();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                foreach (var command in new[] { support.ViewHelpCenter, support.ViewPodcast, support.ViewBlog, support.ViewSupportTicket, support.ViewElneTia,
                    support.ViewDisclaimer, support.ViewPrivacyPolicy, support.ViewRefundPolicy, support.ViewTermsAndConditions })
                    await command.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }

            var opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries)
                .Select(x => new Uri(x.Substring("open: ".Length)).AbsolutePath.Trim('/'));
            Assert.Equal(new[] { "help", "podcast", "blog", "support/request", "", "disclaimer", "privacy", "refunds", "terms" }, opened);
        }
    }
}
