/*
 * Checks the plans content region: it shows the engine's single item, swaps the controllers' views
 * when that item changes, empties on removal, and reuses a screen's controller when that screen
 * comes back. Each test builds a fresh container through RegionHost and registers the screens. It
 * then loads PlansViewController, whose view creates the region and registers it under the plans
 * name.
 */
using System.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Regions;
using ElneTia.Mac.ViewControllers;
using Xunit;

namespace ElneTia.Mac.Tests.Regions
{
    /// <summary>
    /// The plans content region of PlansViewController, with the screens Bootstrapper registers for it.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class ContentRegionTests
    {
        private readonly RegionHost _host = new RegionHost();

        public ContentRegionTests()
        {
            // Gives the engine a factory for the phases item, which is why the region already
            // holds a phases view model when it loads.
            _host.Engine.Register<PlanPhasesViewModel>(RegionNames.Plans, () => _host.Get<PlanPhasesViewModel>());
            _host.Registry.Register<PlanPhasesViewModel, PlanPhasesViewController>(RegionNames.Plans, true, false);
            _host.Registry.Register<PlanCategoryPlansViewModel, PlanCategoryPlansViewController>(RegionNames.Plans, false, false);
            _host.Registry.Register<PlanSpecialtiesViewModel, PlanSpecialtiesViewController>(RegionNames.Plans, false, false);
        }

        private ContentRegion LoadPlans()
        {
            // Touching View loads the controller; without that, the registry would have no plans
            // region to return.
            Assert.NotNull(new PlansViewController().View);
            return (ContentRegion)_host.Registry.Get(RegionNames.Plans);
        }

        [Fact]
        public void Engine_shows_replaces_and_removes_the_item()
        {
            var region = LoadPlans();
            var phases = (PlanPhasesViewModel)_host.Engine.ItemsInRegion(RegionNames.Plans).Single();
            var phasesController = (PlanPhasesViewController)region.GetController(phases);
            Assert.Same(phases, phasesController.ViewModel);
            Assert.Same(phasesController.View, region.View.Subviews.Single());

            var specialties = _host.Get<PlanSpecialtiesViewModel>();
            _host.Engine.Show(RegionNames.Plans, specialties);

            Assert.Equal(new object[] { specialties }, _host.Engine.ItemsInRegion(RegionNames.Plans));
            var specialtiesController = (PlanSpecialtiesViewController)region.GetController(specialties);
            Assert.Same(specialties, specialtiesController.ViewModel);
            Assert.Same(specialtiesController.View, region.View.Subviews.Single());
            Assert.False(specialtiesController.View.Hidden);
            // The replaced screen's view is detached rather than just hidden, so the region's view
            // keeps exactly one subview.
            Assert.Null(phasesController.View.Superview);

            _host.Engine.Remove(RegionNames.Plans, specialties);

            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Plans));
            Assert.Empty(region.View.Subviews);
            // With its only item removed, the region has no active controller and no subviews.
            Assert.Null(region.ActiveController);
        }

        [Fact]
        public void Returning_to_a_cached_screen_reuses_its_controller_with_the_new_item()
        {
            var region = LoadPlans();
            var first = _host.Engine.ItemsInRegion(RegionNames.Plans).Single();
            var controller = region.GetController(first);
            _host.Engine.Show(RegionNames.Plans, _host.Get<PlanCategoryPlansViewModel>());

            var again = _host.Get<PlanPhasesViewModel>();
            _host.Engine.Show(RegionNames.Plans, again);

            // Category plans were shown in between, so getting back the same controller shows that
            // the phases controller outlived being replaced and was handed the new item.
            Assert.Same(controller, region.GetController(again));
            Assert.Same(again, ((PlanPhasesViewController)controller).ViewModel);
            Assert.Same(controller.View, region.View.Subviews.Single());
            Assert.False(controller.View.Hidden);
        }
    }
}
