/*
 * Binds each link button in the support screen's content, footer and header to the matching view
 * model command when the view loads. Every binding is registered with the controller, so it is
 * disposed along with it.
 */
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers {
    public class SupportViewController : ViewController<SupportView, SupportViewModel> {
        protected override void ViewDidLoad() {
            base.ViewDidLoad();

            // BindCommand runs the command when the button is activated and keeps the button's
            // enabled state in step with the command's ability to execute.
            this.BindCommand(ViewModel, vm => vm.ViewHelpCenter, vc => vc.View.Content.HelpCenterButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ViewPodcast, vc => vc.View.Content.PodcastButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ViewBlog, vc => vc.View.Content.BlogButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ViewSupportTicket, vc => vc.View.Content.SupportTicketButton).RegisterWith(this);
            // The footer's legal and policy buttons are bound the same way as the content links,
            // through the view's Footer instead of its Content.
            this.BindCommand(ViewModel, vm => vm.ViewDisclaimer, vc => vc.View.Footer.DisclaimerButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ViewPrivacyPolicy, vc => vc.View.Footer.PrivacyPolicyButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ViewRefundPolicy, vc => vc.View.Footer.RefundPolicyButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.ViewTermsAndConditions, vc => vc.View.Footer.TermsAndConditionsButton).RegisterWith(this);
            // The logo acts as a button bound to the ViewElneTia command.
            this.BindCommand(ViewModel, vm => vm.ViewElneTia, vc => vc.View.Header.Logo).RegisterWith(this);
        }
    }
}
