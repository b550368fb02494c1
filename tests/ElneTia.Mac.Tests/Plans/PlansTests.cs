using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces;
using ElneTia.Mac.ViewElements;
using Xunit;

namespace ElneTia.Mac.Tests.Plans
{
    /// <summary>
    /// The training plans screens through their view models, the plan service and repositories over the
    /// synced database, and the registered navigation. In the sign-in collection: the calendar link
    /// test reads standard output.
    /// </summary>
    [Collection("SignInTests")]
    public class PlansTests
    {
        [Fact]
        public async Task ThePhaseTilesOpenTheirPhases()
        {
            using var plans = await PlansHost.StartAsync();
            var phases = plans.Get<PlanPhasesViewModel>();
            plans.Screens.Show(RegionNames.Plans, phases);

            await phases.NavigateToBasePhase.Execute();
            var basePhase = Assert.IsType<PlanCategoryPlansViewModel>(Assert.Single(plans.Screens.ItemsInRegion(RegionNames.Plans)));
            Assert.Equal("Base Phase", basePhase.Name);
            Assert.Equal(new[] { "Sweet Spot Base", "Traditional Base" }, basePhase.Categories.Select(x => x.Name));

            plans.Screens.Show(RegionNames.Plans, phases);
            plans.Screens.Remove(RegionNames.Plans, basePhase);
            await phases.NavigateToBuildPhase.Execute();
            var build = Assert.IsType<PlanCategoryPlansViewModel>(Assert.Single(plans.Screens.ItemsInRegion(RegionNames.Plans)));
            Assert.Equal(new[] { "General Build", "Sustained Power Build" }, build.Categories.Select(x => x.Name));

            plans.Screens.Show(RegionNames.Plans, phases);
            plans.Screens.Remove(RegionNames.Plans, build);
            await phases.NavigateToSpecialtyPhase.Execute();
            Assert.IsType<PlanSpecialtiesViewModel>(Assert.Single(plans.Screens.ItemsInRegion(RegionNames.Plans)));
        }

        [Fact]
        public async Task ABaseCategoryShowsWhoItIsForItsLengthBarsAndPlansByVolume()
        {
            using var plans = await PlansHost.StartAsync();
            var phases = plans.Get<PlanPhasesViewModel>();
            await phases.NavigateToBasePhase.Execute();
            var screen = (PlanCategoryPlansViewModel) plans.Screens.ItemsInRegion(RegionNames.Plans).Single();

            var sweetSpot = screen.Categories.First();
            Assert.Equal("want aerobic fitness from fewer, harder hours.", sweetSpot.ForRidersWho);
            Assert.Equal(3, sweetSpot.Duration);
            Assert.Equal(new[] { 8, 6, 6, 2, 2 },
                new[] { sweetSpot.EnduranceZone, sweetSpot.SustainedPowerZone, sweetSpot.ThresholdZone, sweetSpot.V02MaxZone, sweetSpot.HighPowerZone });
            Assert.Equal(new[] { VolumeIconVolume.Low, VolumeIconVolume.Mid }, sweetSpot.Progressions.Select(x => x.Projection.ProgressionVolume));
            var low = sweetSpot.Progressions.First().Plans.Single();
            Assert.Equal("Low Volume", low.ShortName);
            Assert.Equal(1, low.Id);
            // Three rides a week, each week's TSS and hours from its workouts.
            Assert.Equal(3, low.WorkoutsPerWeek);
            Assert.True(low.TssPerWeek > 0);
            Assert.True(low.TimePerWeek >= TimeSpan.FromHours(2));
            Assert.Empty(sweetSpot.NonProgressionPlans);
        }

        [Fact]
        public async Task TheSpecialtyTileShowsTheSpecialtiesAndOneShowsItsPlans()
        {
            using var plans = await PlansHost.StartAsync();
            await plans.Get<PlanPhasesViewModel>().NavigateToSpecialtyPhase.Execute();
            var specialties = (PlanSpecialtiesViewModel) plans.Screens.ItemsInRegion(RegionNames.Plans).Single();
            Assert.Equal(new[] { "Century", "Criterium" }, specialties.Specialties.Select(x => x.Name));
            Assert.Equal("are riding 100 miles.", specialties.Specialties.First().Description);

            await specialties.NavigateToSpecialty.Execute(specialties.Specialties.Last().CategoryId);

            var criterium = Assert.IsType<PlanCategoryPlansViewModel>(Assert.Single(plans.Screens.ItemsInRegion(RegionNames.Plans)));
            Assert.Equal("Criterium", criterium.Name);
            var plan = criterium.Categories.Single().Progressions.Single().Plans.Single();
            Assert.Equal("Mid Volume", plan.ShortName);
            Assert.Equal(8, plan.Id);
        }

        [Fact]
        public async Task APlanButtonOpensThePlanWithItsNumbersDescriptionAndWeeks()
        {
            using var plans = await PlansHost.StartAsync();
            var plan = await OpenSweetSpotLow(plans);

            Assert.Equal("Sweet Spot Base", plan.AbbreviatedName);
            Assert.Equal("Low Volume", plan.ShortName);
            Assert.Equal("BASE", plan.PlanPhaseHeaderViewModel.Model.PhaseDisplayNameUpper);
            Assert.True(plan.PlanPhaseHeaderViewModel.Model.IsBase);
            Assert.False(plan.PlanPhaseHeaderViewModel.Model.IsBuild || plan.PlanPhaseHeaderViewModel.Model.IsSpecialty);
            Assert.Equal(3, plan.Duration);
            Assert.Equal(3, plan.WorkoutsPerWeek);
            Assert.True(plan.TssPerWeek > 0);
            Assert.Equal("Three rides a week of sweet spot and endurance.", plans.Get<ITextService>().StripHtml(plan.Description));

            var weeks = plan.Weeks.OrderBy(x => x.SortOrder).ToArray();
            Assert.Equal(new[] { 1, 2, 3 }, weeks.Select(x => x.SortOrder));
            Assert.Equal("Start steady; the first week sets the habit.", plans.Get<ITextService>().StripHtml(weeks[0].Model.Tips));
            // Tuesday, Thursday and Saturday, each with its workout from the library.
            Assert.Equal(new[] { 2, 4, 6 }, weeks[0].Model.Workouts.Select(x => x.DayOfWeek));
            Assert.All(weeks[0].Model.Workouts, x => Assert.NotNull(x.Name));
            Assert.Equal(weeks[0].Model.Workouts.Sum(x => x.Duration.TotalHours), weeks[0].Model.Duration.TotalHours, 1);
        }

        [Fact]
        public async Task AWorkoutOfThePlanOpensItsDetail()
        {
            using var plans = await PlansHost.StartAsync();
            var plan = await OpenSweetSpotLow(plans);
            var workout = plan.Weeks.OrderBy(x => x.SortOrder).First().Model.Workouts.First().Workout;

            await plan.Navigation.NavigateToWorkoutAsync(plan, new WorkoutModel { Id = workout.Id, Name = workout.Name, Duration = workout.Duration });

            var modal = plans.Screens.ItemsInRegion(RegionNames.Modal);
            Assert.Same(plan, modal[0]);
            var detail = Assert.IsType<WorkoutViewModel>(modal[1]);
            Assert.Equal(workout.Name, detail.Name);
        }

        [Fact]
        public async Task AddToCalendarOpensThePlansPageOnline()
        {
            using var plans = await PlansHost.StartAsync();
            var plan = await OpenSweetSpotLow(plans);
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await plan.AddToCalendarCommand.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            var opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Single(x => x.StartsWith("open: "));
            var url = new Uri(opened.Substring("open: ".Length).Trim());
            Assert.Equal("/plans/1", url.AbsolutePath);
            Assert.EndsWith("utm_medium=Mac", url.Query);
        }

        private static async Task<PlanViewModel> OpenSweetSpotLow(PlansHost plans)
        {
            await plans.Get<PlanPhasesViewModel>().NavigateToBasePhase.Execute();
            var screen = (PlanCategoryPlansViewModel) plans.Screens.ItemsInRegion(RegionNames.Plans).Single();
            await screen.NavigateToPlanView.Execute(screen.Categories.First().Progressions.First().Plans.Single().Id);
            return Assert.IsType<PlanViewModel>(Assert.Single(plans.Screens.ItemsInRegion(RegionNames.Modal)));
        }
    }
}
