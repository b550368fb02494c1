using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Desktop;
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
        }

        string _username;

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

        public ReactiveCommand<Unit, Unit> Login { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewForgotUsername { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewResetPassword { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewRenew { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> ViewSignUp { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });
    }
}
