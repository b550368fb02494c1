/*
 * Checks the workouts tab region: selecting by title or by clicking a tab button marks only that
 * tab, makes its view model the selected tab, reports it through SelectionChanged and puts only
 * its controller's view in the content container. The workout, team and video caches all resolve
 * to one class that returns empty sequences, so the tabs build without data. WorkoutsViewModel is
 * a singleton, so the instance the controller shows is the one the assertions read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Regions;
using ElneTia.Mac.ViewControllers;
using Xunit;

namespace ElneTia.Mac.Tests.Regions
{
    /// <summary>
    /// The workouts tab region of WorkoutsViewController, with the tabs Bootstrapper registers for it.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class TabRegionTests
    {
        private readonly RegionHost _host = new RegionHost();
        private readonly WorkoutsViewController _controller;
        private readonly WorkoutsTabRegion _region;
        private readonly WorkoutsViewModel _workouts;
        private object _selected;

        public TabRegionTests()
        {
            // A separate NoWorkouts instance goes to each interface; all of them return empty
            // sequences whatever the filter.
            _host.IoC.Register<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>(new NoWorkouts());
            _host.IoC.Register<IModelCache<TeamModel>>(new NoWorkouts());
            _host.IoC.Register<IModelCache<VideoGroupModel>>(new NoWorkouts());
            _host.IoC.Register<ElneTia.Interfaces.IAppLauncher, Services.AppLauncher>().AsSingleton();
            _host.IoC.Register<IMemberWorkoutModelService, MemberMemberWorkoutModelService>().AsSingleton();
            _host.IoC.Register<FiltersViewModel>().AsSingleton();
            _host.IoC.Register<WorkoutsViewModel>().AsSingleton();
            _host.Registry.Register<AllWorkoutsViewModel, AllWorkoutsViewController>(RegionNames.Workouts);
            _host.Registry.Register<FavoriteWorkoutsViewModel, FavoriteWorkoutsViewController>(RegionNames.Workouts);
            _host.Registry.Register<TeamWorkoutsViewModel, TeamWorkoutsViewController>(RegionNames.Workouts);
            _host.Registry.Register<VideoWorkoutsViewModel, VideoWorkoutsViewController>(RegionNames.Workouts);
            _host.Registry.Register<CustomWorkoutsViewModel, CustomWorkoutsViewController>(RegionNames.Workouts);
            _workouts = _host.Get<WorkoutsViewModel>();

            // The view model is assigned before the view loads. Loading the view creates the tab
            // region that the registry returns on the next line.
            _controller = new WorkoutsViewController { ViewModel = _workouts };
            Assert.NotNull(_controller.View);
            _region = (WorkoutsTabRegion)_host.Registry.Get(RegionNames.Workouts);
            // The first test finds the all-workouts tab in _selected without any select call, so
            // this subscription receives the selection that is current when it subscribes.
            _region.SelectionChanged.Subscribe(item => _selected = item);
        }

        /// <summary>
        /// This is read anew on each access, so the assertions see the buttons' states at that
        /// moment.
        /// </summary>
        private WorkoutsTabButton[] Tabs => _controller.View.TabsContainer.Subviews.OfType<WorkoutsTabButton>().ToArray();

        /// <summary>
        /// A tab counts as selected only when its control state is Selected; the assertions expect
        /// exactly one such title.
        /// </summary>
        private string[] SelectedTabs => Tabs.Where(b => b.ControlState == ControlState.Selected).Select(b => b.Title).ToArray();

        [Fact]
        public void Select_by_title_shows_that_tab_alone()
        {
            Assert.Same(_workouts.AllWorkoutsViewModel, _selected);

            _region.Select("Favorites");

            Assert.Equal("Favorites", _region.ActiveLabel);
            Assert.Same(_workouts.FavoriteWorkoutsViewModel, _selected);
            Assert.Same(_workouts.FavoriteWorkoutsViewModel, _workouts.SelectedTab);
            Assert.Same(_region.GetController(_workouts.FavoriteWorkoutsViewModel).View, _controller.View.ContentContainer.Subviews.Single());
            Assert.Equal(new[] { "Favorites" }, SelectedTabs);
            // The buttons keep the order in which the tabs were registered above.
            Assert.Equal(new[] { "All Workouts", "Favorites", "Team Workouts", "Video Workouts", "Custom Workouts" }, Tabs.Select(b => b.Title));

            _region.Select("Video Workouts");
            Assert.Same(_workouts.VideoWorkoutsViewModel, _selected);
            Assert.Same(_region.GetController(_workouts.VideoWorkoutsViewModel).View, _controller.View.ContentContainer.Subviews.Single());
        }

        [Fact]
        public void Unknown_title_keeps_the_selection_and_a_tab_click_selects()
        {
            _region.Select("Team Workouts");

            // A title that has no tab leaves the active label and the last selection unchanged
            // instead of clearing them.
            _region.Select("Nothing");

            Assert.Equal("Team Workouts", _region.ActiveLabel);
            Assert.Same(_workouts.TeamWorkoutsViewModel, _selected);

            Tabs.Single(b => b.Title == "Custom Workouts").PerformClick(null);

            Assert.Same(_workouts.CustomWorkoutsViewModel, _selected);
            Assert.Same(_region.GetController(_workouts.CustomWorkoutsViewModel).View, _controller.View.ContentContainer.Subviews.Single());
            Assert.Equal(new[] { "Custom Workouts" }, SelectedTabs);
            var footer = ((CustomWorkoutsViewController)_region.GetController(_workouts.CustomWorkoutsViewModel)).View.Footer;
            Assert.Same(footer, footer.WorkoutCreatorButton.Superview);
            // The expected title is worked out from the same installed flag the button's title
            // depends on.
            Assert.Equal(_workouts.CustomWorkoutsViewModel.IsWorkoutCreatorInstalled ? "Launch Workout Creator" : "Download Workout Creator", footer.WorkoutCreatorButton.Title);
        }

        /// <summary>
        /// The tabs' lists stay empty: these tests are about the tabs.
        /// </summary>
        private class NoWorkouts : IFilteredModelCache<WorkoutModel, WorkoutFilterModel>, IModelCache<TeamModel>, IModelCache<VideoGroupModel>
        {
            /// <summary>
            /// Returns the same empty result for every filter, which keeps each tab's list empty.
            /// </summary>
            public IEnumerable<WorkoutModel> Get(WorkoutFilterModel filter) => new WorkoutModel[0];

            IEnumerable<TeamModel> IModelCache<TeamModel>.Data => new TeamModel[0];

            IEnumerable<VideoGroupModel> IModelCache<VideoGroupModel>.Data => new VideoGroupModel[0];
        }
    }
}
