using System;
using System.Reactive;
using ReactiveUI;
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
        }

        public ReactiveCommand<Unit, Unit> ViewHelpCenter { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewPodcast { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewBlog { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewSupportTicket { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewDisclaimer { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewPrivacyPolicy { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewRefundPolicy { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewTermsAndConditions { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewElneTia { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });
    }
}
