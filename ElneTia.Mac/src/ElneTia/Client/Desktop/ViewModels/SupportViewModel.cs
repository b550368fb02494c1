/*
 * Exposes one parameterless command for each support or policy link so the view can bind to it.
 * The constructor resolves the URL service once and wraps its open methods directly as commands.
 * The four policy commands instead forward to the shared WebCommands.
 */
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Links to the help pages, the podcast, the blog and the policies.
    /// </summary>
    public class SupportViewModel : ViewModel
    {
        public SupportViewModel(IAccessor accessor) : base(accessor)
        {
            // The method groups below bind to this instance now, so the commands keep calling it
            // for as long as the view model lives.
            var urls = accessor.Get<IUrlService>();
            ViewHelpCenter = ReactiveCommand.Create(urls.OpenHelpCenter);
            ViewPodcast = ReactiveCommand.Create(urls.OpenPodcast);
            ViewBlog = ReactiveCommand.Create(urls.OpenBlog);
            ViewSupportTicket = ReactiveCommand.Create(urls.OpenSupportRequest);
            // WebCommands take a command parameter, so these four wrappers pass null to adapt them
            // to parameterless ReactiveCommands.
            ViewDisclaimer = ReactiveCommand.Create(() => WebCommands.ViewDisclaimer.Execute(null));
            ViewPrivacyPolicy = ReactiveCommand.Create(() => WebCommands.ViewPrivacyPolicy.Execute(null));
            ViewRefundPolicy = ReactiveCommand.Create(() => WebCommands.ViewRefundPolicy.Execute(null));
            ViewTermsAndConditions = ReactiveCommand.Create(() => WebCommands.ViewTermsAndConditions.Execute(null));
            ViewElneTia = ReactiveCommand.Create(urls.OpenHome);
        }

        public ReactiveCommand<Unit, Unit> ViewHelpCenter { get; }

        public ReactiveCommand<Unit, Unit> ViewPodcast { get; }

        public ReactiveCommand<Unit, Unit> ViewBlog { get; }

        public ReactiveCommand<Unit, Unit> ViewSupportTicket { get; }

        public ReactiveCommand<Unit, Unit> ViewDisclaimer { get; }

        public ReactiveCommand<Unit, Unit> ViewPrivacyPolicy { get; }

        public ReactiveCommand<Unit, Unit> ViewRefundPolicy { get; }

        public ReactiveCommand<Unit, Unit> ViewTermsAndConditions { get; }

        public ReactiveCommand<Unit, Unit> ViewElneTia { get; }
    }
}
