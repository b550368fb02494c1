/*
 * Connects the login screen's AppKit controls to its view model. Edits in the username and
 * password fields are copied into the view model, and button and link activations run its
 * commands. View model flags show or hide the error, no-connection and renew panels. Submit is
 * disabled when pressed and re-enabled once credentials change or Login yields a result, if both
 * fields are non-empty.
 */
using System.Reactive.Linq;
using ElneTia.Client.Desktop.ViewModels;
using ReactiveUI;
using ElneTia.Mac.Views;
using ElneTia.Extensions;
using System.Reactive.Subjects;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using AppKit;
namespace ElneTia.Mac.ViewControllers
{
	public class LoginViewController : ViewController<LoginView, LoginViewModel>
	{
		public LoginViewController()
		{
		}

		protected override void ViewDidLoad() {
			base.ViewDidLoad();

			// Each change copies the field's whole current text into the view model, not just the
			// edit.
			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.Username.Changed += ev,
					(EventHandler ev) => View.MainContent.Username.Changed -= ev)
				.Subscribe(_ => ViewModel.Username = View.MainContent.Username.StringValue)
				.RegisterWith(this);

			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.Password.Changed += ev,
					(EventHandler ev) => View.MainContent.Password.Changed -= ev)
				.Subscribe(_ => ViewModel.Password = View.MainContent.Password.StringValue)
				.RegisterWith(this);

			// bind command to submit action
			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.Submit.Activated += ev,
					(EventHandler ev) => View.MainContent.Submit.Activated -= ev)
				.Subscribe(_ => ViewModel.Login.ExecuteCommand(null))
				.RegisterWith(this);

			// A second handler on the same event disables the button to block repeat submissions;
			// isAbleToSubmit below turns it back on.
			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.Submit.Activated += ev,
					(EventHandler ev) => View.MainContent.Submit.Activated -= ev)
				.Subscribe(_ => View.MainContent.EnableSubmitButton(false))
				.RegisterWith(this);

			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.ForgotUsernameLink.Activated += ev,
					(EventHandler ev) => View.MainContent.ForgotUsernameLink.Activated -= ev)
				.Subscribe(_ => ViewModel.ViewForgotUsername.ExecuteCommand(null))
				.RegisterWith(this);

			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.ResetPasswordLink.Activated += ev,
					(EventHandler ev) => View.MainContent.ResetPasswordLink.Activated -= ev)
				.Subscribe(_ => ViewModel.ViewResetPassword.ExecuteCommand(null))
				.RegisterWith(this);

			Observable.FromEventPattern(
					(EventHandler ev) => View.MainContent.RenewLink.Activated += ev,
					(EventHandler ev) => View.MainContent.RenewLink.Activated -= ev)
				.Subscribe(_ => ViewModel.ViewRenew.ExecuteCommand(null))
				.RegisterWith(this);

			Observable.FromEventPattern(
					(EventHandler ev) => View.Footer.SignUpLink.Activated += ev,
					(EventHandler ev) => View.Footer.SignUpLink.Activated -= ev)
				.Subscribe(_ => ViewModel.ViewSignUp.ExecuteCommand(null))
				.RegisterWith(this);

			this.WhenAnyValue(x => x.ViewModel.ShowInvalidUsernamePassword)
				.Subscribe(View.MainContent.ShowInvalidUsernamePasswordText)
				.RegisterWith(this);

			this.WhenAnyValue(x => x.ViewModel.ShowErrorLink)
				.Subscribe(View.MainContent.ShowGenericErrorText)
				.RegisterWith(this);

			// Hops to the main thread scheduler before touching the AppKit view. The text shows
			// when there is no connection.
			this.WhenAnyValue(x => x.ViewModel.HasInternetConnection)
				.ObserveOn(RxApp.MainThreadScheduler)
				.Subscribe(x => View.MainContent.ShowNoConnectionText(!x))
				.RegisterWith(this);

			this.WhenAnyValue(x => x.ViewModel.ShowRenewLink)
				.Subscribe(View.MainContent.ShowRenewPanel)
				.RegisterWith(this);

			// Ticks when either credential changes or the Login command yields a result, which is
			// what re-enables submit after an attempt.
			var isAbleToSubmit = this
				.WhenAnyValue(x => x.ViewModel.Username, x => x.ViewModel.Password)
				.Select(_ => Unit.Default)
				.Merge(this.WhenAnyObservable(x => x.ViewModel.Login));

			// Both values are re-read on each tick, so username "a" with an empty password leaves
			// the button disabled.
			isAbleToSubmit
				.Subscribe(x => View.MainContent.EnableSubmitButton(!string.IsNullOrEmpty(ViewModel?.Username) && !string.IsNullOrEmpty(ViewModel?.Password)))
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Version, vc => vc.View.Footer.VersionNumber.StringValue)
				.RegisterWith(this);

			// rotate views on tab
			View.MainContent.Username.NextKeyView = View.MainContent.Password;
			View.MainContent.Password.NextKeyView = View.MainContent.Submit;


			// trigger login upon receiving carriage return while in the password field
			View.MainContent.Password.KeyPressed
				.Subscribe(k =>
				{
					// PerformClick raises Submit.Activated, so Return follows the same path as a
					// mouse click and fires both submit handlers.
					if (k == NSKey.Return)
						View.MainContent.Submit.PerformClick(this.View);
				});
		}
	}
}
