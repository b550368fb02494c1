using System.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;
using Xunit;

namespace ElneTia.Mac.Tests.Plans
{
    /// <summary>
    /// The plan screens' views, moved between by clicking, over the synced plans.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class PlansViewTests
    {
        [Fact]
        public async Task TheTilesTheCategoryScreenAndThePlanPanelShowTheSyncedPlans()
        {
            using var plans = await PlansHost.StartAsync();
            var host = new RegionHost();
            host.IoC.Register<IPlanService>(plans.Get<IPlanService>());
            host.IoC.Register<IUrlService>(plans.Get<IUrlService>());
            host.IoC.Register<ITextService, TextService>().AsSingleton();
            host.IoC.Register<IFileStore, ElneTia.NonPortable.FileStore>().AsSingleton();
            host.IoC.Register<IFilePathProvider, FilePathProvider>().AsSingleton();
            // The workout cache as the workouts tab leaves it, read from the synced database.
            var cache = plans.Get<WorkoutModelCache>();
            cache.Get(new WorkoutFilterModel());
            host.IoC.Register<IModelCache<WorkoutModel>>(cache);
            host.IoC.Register<IPlanNavigation, PlanNavigation>().AsSingleton();
            host.IoC.Register<IPlanPhasesNavigation, PlanPhasesNavigation>().AsSingleton();
            host.IoC.Register<IPlanCategoryPlansNavigation, PlanCategoryPlansNavigation>().AsSingleton();
            host.IoC.Register<IPlanSpecialtiesNavigation, PlanSpecialtiesNavigation>().AsSingleton();
            var modal = new ModalRegion(500);
            host.Registry.Register(RegionNames.Modal, modal);
            host.Registry.Register<PlanViewModel, PlanViewController>(RegionNames.Modal, false, false);
            host.Registry.Register<WorkoutViewModel, WorkoutViewController>(RegionNames.Modal, false, false);
            host.Engine.Register<PlanPhasesViewModel>(RegionNames.Plans, () => host.Get<PlanPhasesViewModel>());
            host.Registry.Register<PlanPhasesViewModel, PlanPhasesViewController>(RegionNames.Plans, true, false);
            host.Registry.Register<PlanCategoryPlansViewModel, PlanCategoryPlansViewController>(RegionNames.Plans, false, false);
            host.Registry.Register<PlanSpecialtiesViewModel, PlanSpecialtiesViewController>(RegionNames.Plans, false, false);
            Assert.NotNull(host.Get<PlansViewController>().View);
            var region = (ContentRegion) host.Registry.Get(RegionNames.Plans);

            // 1. The three phase tiles.
            var phases = Assert.IsType<PlanPhasesView>(region.View.Subviews.Single());
            Assert.All(new[] { phases.Phases.BasePhase, phases.Phases.BuildPhase, phases.Phases.SpecialtyPhase }, x => Assert.False(x.Hidden));

            // 2. Base: its categories; close returns to the phases.
            phases.Phases.BasePhase.PerformClick(null);
            var category = Assert.IsType<PlanCategoryPlansView>(region.View.Subviews.Single());
            Assert.Equal(2, RegionHost.Find<PlanCategoryPlansView.PhaseCategory>(category).Count());
            Assert.Equal("want aerobic fitness from fewer, harder hours.",
                RegionHost.Find<PlanCategoryPlansView.CategoryLeftContent>(category).First().ForRiders);
            category.CloseButton.PerformClick(null);
            Assert.IsType<PlanPhasesView>(region.View.Subviews.Single());

            // 3. Specialty: one button a specialty, one opens its category.
            ((PlanPhasesView) region.View.Subviews.Single()).Phases.SpecialtyPhase.PerformClick(null);
            var specialties = Assert.IsType<PlanSpecialtiesView>(region.View.Subviews.Single());
            var buttons = RegionHost.Find<PlanSpecialtiesView.PlanCategoryDisplayView>(specialties).ToArray();
            Assert.Equal(new[] { "Century", "Criterium" }, buttons.Select(x => x.Name.StringValue));
            buttons[0].PerformClick(null);
            category = Assert.IsType<PlanCategoryPlansView>(region.View.Subviews.Single());
            Assert.Single(RegionHost.Find<PlanCategoryPlansView.PhaseCategory>(category));

            // 4. A plan button opens the plan panel; "+ Week Tips" shows and hides the week's tips.
            RegionHost.Find<PlanCategoryPlansView.VolumeGroupButton>(category).Single().PerformClick(null);
            var controller = (PlanViewController) modal.GetController(host.Engine.ItemsInRegion(RegionNames.Modal).Single());
            var plan = controller.View;
            Assert.Equal("Century", plan.Header.PlanName.StringValue);
            Assert.Equal("Low Volume", plan.Header.PlanVolume.StringValue);
            Assert.False(string.IsNullOrEmpty(plan.Header.Stats.Weeks.Value));
            Assert.DoesNotContain("<", plan.Content.Description);
            Assert.False(string.IsNullOrEmpty(plan.Content.Description));
            var weeks = RegionHost.Find<PlanWeek>(plan).ToArray();
            Assert.NotEmpty(weeks);
            Assert.True(weeks[0].Tips.Hidden);
            weeks[0].Summary.TipsButton.PerformClick(null);
            Assert.False(weeks[0].Tips.Hidden);
            Assert.Equal("- Week Tips", weeks[0].Summary.TipsButton.Title);
            weeks[0].Summary.TipsButton.PerformClick(null);
            Assert.True(weeks[0].Tips.Hidden);

            // 5. A workout tile pushes the workout's detail onto the panel stack; back returns to the plan.
            var tile = RegionHost.Find<PlanSingleWorkoutDay>(weeks[0]).First();
            tile.PerformClick(null);
            var items = host.Engine.ItemsInRegion(RegionNames.Modal);
            Assert.Equal(2, items.Length);
            var workout = Assert.IsType<WorkoutViewModel>(items[1]);
            Assert.Equal(tile.Model.Name, workout.Name);
            Assert.True(plan.Hidden);
            RegionHost.Find<CloseModalButton>(modal.View).Single().PerformClick(null);
            Assert.Same(controller.ViewModel, host.Engine.ItemsInRegion(RegionNames.Modal).Single());
            Assert.False(plan.Hidden);
        }
    }
}
