/*
 * Signs a member in. Login sends the typed username and password to the member service, and
 * ShowResult turns the outcome into the page's error flags or, on success, opens the sync page in
 * the shell. The other commands open the account pages through the URL service, and
 * HasInternetConnection follows the connectivity service.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Desktop;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Sign-in: the typed username and password, the error flags the page shows and its links.
    /// </summary>
    public class LoginViewModel : ViewModel
    {
        public LoginViewModel(IAccessor accessor) : base(accessor)
        {
            // The outcome is shown on the main thread; the command ends normally whatever it is, so
            // the view enables Log In again.
            Login = ReactiveCommand.CreateFromObservable(() =>
                Observable.FromAsync(() => Accessor.Get<IMemberService>().LoginAsync(Username, Password))
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Do(ShowResult)
                    .Select(_ => Unit.Default));
            // These link commands hand off to the URL service and keep no state of their own.
            ViewForgotUsername = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenForgotUsername());
            ViewResetPassword = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenResetPassword());
            ViewRenew = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenRenew());
            ViewSignUp = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenSignUp());
            // Keeps following availability for this model's life. The field starts true, so the
            // page shows no offline state before the first value arrives.
            Accessor.Get<INetworkConnectivityService>().IsInternetAvailable.Subscribe(available => HasInternetConnection = available).RegisterWith(this);
        }

        /// <summary>
        /// A signed-in member goes on to the first sync; otherwise the page says why not.
        /// </summary>
        void ShowResult(LoginResult result)
        {
            // All three flags are set from every result, so one attempt's message does not linger
            // into the next, and success clears them all. Example: AccountInactive sets only
            // ShowRenewLink.
            ShowInvalidUsernamePassword = result == LoginResult.InvalidUsernameOrPassword;
            ShowRenewLink = result == LoginResult.AccountInactive;
            ShowErrorLink = result == LoginResult.ConnectionFailed;
            if (result == LoginResult.Success)
            {
                // Add returns the sync view model, and its Start begins the first sync.
                Accessor.Get<IPresentationEngine>().Add<SyncViewModel>(RegionNames.ShellContent).Start();
            }
        }

        string _username;

        /// <summary>
        /// Read when Login runs. Nothing here trims or checks it, so it reaches the member service
        /// exactly as typed.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { this.RaiseAndSetIfChanged(ref _username, value); }
        }

        string _password;

        public string Password
        {
            get { return _password; }
            set { this.RaiseAndSetIfChanged(ref _password, value); }
        }

        bool _showInvalidUsernamePassword;

        public bool ShowInvalidUsernamePassword
        {
            get { return _showInvalidUsernamePassword; }
            set { this.RaiseAndSetIfChanged(ref _showInvalidUsernamePassword, value); }
        }

        bool _showErrorLink;

        public bool ShowErrorLink
        {
            get { return _showErrorLink; }
            set { this.RaiseAndSetIfChanged(ref _showErrorLink, value); }
        }

        bool _hasInternetConnection = true;

        public bool HasInternetConnection
        {
            get { return _hasInternetConnection; }
            set { this.RaiseAndSetIfChanged(ref _hasInternetConnection, value); }
        }

        bool _showRenewLink;

        public bool ShowRenewLink
        {
            get { return _showRenewLink; }
            set { this.RaiseAndSetIfChanged(ref _showRenewLink, value); }
        }

        public string Version => AppVersion.BuildVersion;

        public ReactiveCommand<Unit, Unit> Login { get; }

        public ReactiveCommand<Unit, Unit> ViewForgotUsername { get; }

        public ReactiveCommand<Unit, Unit> ViewResetPassword { get; }

        public ReactiveCommand<Unit, Unit> ViewRenew { get; }

        public ReactiveCommand<Unit, Unit> ViewSignUp { get; }
    }
}
