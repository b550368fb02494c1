/*
 * Backs the main navigation. Three commands add the profile, settings and support view models to
 * the modal region. RideMinimizedViewModel holds whatever minimized ride view model is assigned to
 * it from outside.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The main navigation: opens the profile, the settings and the support page as modals, and holds the minimized ride.
    /// </summary>
    public class NavigationViewModel : ViewModel
    {
        public NavigationViewModel(IAccessor accessor) : base(accessor)
        {
            NavigateToProfile = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<ProfileViewModel>(RegionNames.Modal); });
            NavigateToSettings = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<SettingsViewModel>(RegionNames.Modal); });
            NavigateToSupport = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<SupportViewModel>(RegionNames.Modal); });
        }

        RideMinimizedViewModel _rideMinimizedViewModel;

        /// <summary>
        /// Notifies on change so the view can show or hide the minimized ride; nothing in this
        /// class sets it.
        /// </summary>
        public RideMinimizedViewModel RideMinimizedViewModel
        {
            get { return _rideMinimizedViewModel; }
            set { this.RaiseAndSetIfChanged(ref _rideMinimizedViewModel, value); }
        }

        public ReactiveCommand<Unit, Unit> NavigateToProfile { get; }

        public ReactiveCommand<Unit, Unit> NavigateToSettings { get; }

        public ReactiveCommand<Unit, Unit> NavigateToSupport { get; }
    }
}
