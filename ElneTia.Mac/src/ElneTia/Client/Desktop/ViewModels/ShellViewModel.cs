using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Views;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The window's state: shown or faded, strip mode during a ride, the app state and the notices.
    /// </summary>
    public class ShellViewModel : ViewModel, IPresentModel<FtpRecommendationModel>, IPresentModel<FtpIsInvalidModel>
    {
        public ShellViewModel(IAccessor accessor) : base(accessor)
        {
            Accessor.Get<INetworkConnectivityService>().IsInternetAvailable.Subscribe(available => IsInternetUnavailable = !available);
            // Checked on the main loop, once launching (and its hand-off to an installer already fetched) is over:
            // an installer fetched now waits for the next start, as the notice says.
            Observable.FromAsync(() => Accessor.Get<IAppUpdateService>().CheckForUpdates()).SubscribeOn(RxApp.MainThreadScheduler)
                .Subscribe(available => IsUpdateAvailable = available);
        }

        bool _isVisible;

        public bool IsVisible
        {
            get { return _isVisible; }
            set { this.RaiseAndSetIfChanged(ref _isVisible, value); }
        }

        bool _isMinimal;

        public bool IsMinimal
        {
            get { return _isMinimal; }
            set { this.RaiseAndSetIfChanged(ref _isMinimal, value); }
        }

        AppState _appState;

        public AppState AppState
        {
            get { return _appState; }
            set { this.RaiseAndSetIfChanged(ref _appState, value); }
        }

        bool _isInternetUnavailable;

        public bool IsInternetUnavailable
        {
            get { return _isInternetUnavailable; }
            set { this.RaiseAndSetIfChanged(ref _isInternetUnavailable, value); }
        }

        bool _isUpdateAvailable;

        public bool IsUpdateAvailable
        {
            get { return _isUpdateAvailable; }
            set { this.RaiseAndSetIfChanged(ref _isUpdateAvailable, value); }
        }

        public RideModelCache RideModelCache => Accessor.Get<RideModelCache>();

        public ReactiveCommand<Unit, Unit> FadeIn { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> FadeOut { get; } = ReactiveCommand.Create(() => { });

        /// <summary>
        /// Shows the FTP recommendation among the ride notifications.
        /// </summary>
        public void Present(FtpRecommendationModel model)
        {
            var viewModel = Accessor.Get<FtpRecommendationViewModel>();
            viewModel.Model = model;
            Accessor.Get<IPresentationEngine>().Show(RegionNames.RideNotification, viewModel);
        }

        /// <summary>
        /// Shows among the ride notifications that the FTP is invalid.
        /// </summary>
        public void Present(FtpIsInvalidModel model)
        {
            var viewModel = Accessor.Get<FtpIsInvalidViewModel>();
            viewModel.Model = model;
            Accessor.Get<IPresentationEngine>().Show(RegionNames.RideNotification, viewModel);
        }
    }
}
