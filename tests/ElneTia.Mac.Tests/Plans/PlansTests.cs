/*
 * These tests click through the Plans region with real button presses and check two things after
 * each step: the view the region shows (Screen) and the view model the presentation engine keeps
 * for it (Item). OpenCategory holds the shared step of clicking into a category screen and
 * checking that both sides list the same categories. The tests are in the RegionHost collection
 * and share one shell window, so xUnit runs them one at a time. Each test starts back on the phase
 * tiles.
 */
using System;
using System.IO;
using System.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;
using Xunit;

namespace ElneTia.Mac.Tests.Plans
{
    /// <summary>
    /// The training plans screens clicked through in the program's window over the synced plans.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class PlansTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for every test, so this initializer calls Open
        /// each time and puts the shared window back on the tiles.
        /// </summary>
        private readonly PlansHost _plans = PlansHost.Open();

        /// <summary>
        /// Single throws when the Plans region holds no item or more than one, so every read of
        /// Item also checks that the region holds exactly one view model.
        /// </summary>
        private object Item => _plans.Shell.Engine.ItemsInRegion(RegionNames.Plans).Single();

        /// <summary>
        /// IsType fails the test when the screen is not the phases view, so reading Tiles also
        /// checks that the tiles are back.
        /// </summary>
        private PlanPhasesView.PhasesView Tiles => Assert.IsType<PlanPhasesView>(_plans.Screen).Phases;

        /// <summary>
        /// Runs the click, then checks that the screen is a category plans view whose view model
        /// has the given name and categories in the given order. Returns the screen so the caller
        /// can reach its close button.
        /// </summary>
        private PlanCategoryPlansView OpenCategory(Action click, string name, params string[] categories)
        {
            click();
            var screen = Assert.IsType<PlanCategoryPlansView>(_plans.Screen);
            var category = Assert.IsType<PlanCategoryPlansViewModel>(Item);
            Assert.Equal(name, category.Name);
            Assert.Equal(categories, category.Categories.Select(x => x.Name));
            // Compares the titles of the category views found inside the screen, which shows the
            // view drew the same categories in the same order as its view model.
            Assert.Equal(categories, RegionHost.Find<PlanCategoryPlansView.PhaseCategory>(screen).Select(x => x.CategoryTitle.StringValue));
            return screen;
        }

        [Fact]
        public void EachPhaseTileOpensItsScreenAndEachCloseButtonReturnsToTheTiles()
        {
            // Closing a category must put the phases view model back in the region; the next line
            // checks this.
            OpenCategory(() => Tiles.BasePhase.PerformClick(null), "Base Phase", "Sweet Spot Base", "Traditional Base").CloseButton.PerformClick(null);
            Assert.IsType<PlanPhasesViewModel>(Item);
            OpenCategory(() => Tiles.BuildPhase.PerformClick(null), "Build Phase", "General Build", "Sustained Power Build").CloseButton.PerformClick(null);

            // The specialty tile opens a specialties screen instead of a category screen, so
            // OpenCategory cannot be used here and its checks are written out.
            Tiles.SpecialtyPhase.PerformClick(null);
            var specialties = Assert.IsType<PlanSpecialtiesView>(_plans.Screen);
            var buttons = RegionHost.Find<PlanSpecialtiesView.PlanCategoryDisplayView>(specialties).ToArray();
            Assert.Equal(new[] { "Century", "Criterium" }, buttons.Select(x => x.Name.StringValue));
            Assert.Equal("are riding 100 miles.", buttons[0].SpecialtyDescription.StringValue);
            specialties.CloseButton.PerformClick(null);
            Assert.IsType<PlanPhasesView>(_plans.Screen);

            // The close button at 99 went back to the tiles, so the specialty screen is opened
            // again. Last() then picks Criterium, the second button in the order checked at 97.
            Tiles.SpecialtyPhase.PerformClick(null);
            var criterium = OpenCategory(() => RegionHost.Find<PlanSpecialtiesView.PlanCategoryDisplayView>(_plans.Screen).Last().PerformClick(null), "Criterium", "Criterium");
            // Each Single checks that Criterium has exactly one category, one progression and one
            // plan.
            var plan = ((PlanCategoryPlansViewModel) Item).Categories.Single().Progressions.Single().Plans.Single();
            Assert.Equal(("Mid Volume", 8), (plan.ShortName, plan.Id));
            criterium.CloseButton.PerformClick(null);
            Assert.IsType<PlanPhasesViewModel>(Item);
            Assert.IsType<PlanPhasesView>(_plans.Screen);
        }

        [Fact]
        public void APlanButtonOpensItsPanelWithTipsWorkoutsAndItsPageOnline()
        {
            var screen = OpenCategory(() => Tiles.BasePhase.PerformClick(null), "Base Phase", "Sweet Spot Base", "Traditional Base");
            var sweetSpot = ((PlanCategoryPlansViewModel) Item).Categories.First();
            Assert.Equal("want aerobic fitness from fewer, harder hours.", RegionHost.Find<PlanCategoryPlansView.CategoryLeftContent>(screen).First().ForRiders);
            // The zone values are listed in the order endurance, sustained power, threshold, VO2
            // max, high power.
            Assert.Equal(new[] { 8, 6, 6, 2, 2 },
                new[] { sweetSpot.EnduranceZone, sweetSpot.SustainedPowerZone, sweetSpot.ThresholdZone, sweetSpot.V02MaxZone, sweetSpot.HighPowerZone });

            // 1. Low Volume opens the plan's panel: its numbers, its description and its weeks.
            RegionHost.Find<PlanCategoryPlansView.VolumeGroupButton>(screen).First().PerformClick(null);
            var modal = _plans.Shell.Modal;
            // The plan's panel goes into the Modal region, whose only item is the plan view model;
            // the modal gives the controller that belongs to it.
            var controller = (PlanViewController) modal.GetController(_plans.Shell.Engine.ItemsInRegion(RegionNames.Modal).Single());
            var plan = controller.View;
            Assert.Equal(("Sweet Spot Base", "Low Volume"), (plan.Header.PlanName.StringValue, plan.Header.PlanVolume.StringValue));
            Assert.Equal("3", plan.Header.Stats.Weeks.Value);
            Assert.Equal("BASE", controller.ViewModel.PlanPhaseHeaderViewModel.Model.PhaseDisplayNameUpper);
            Assert.Equal("Three rides a week of sweet spot and endurance.", plan.Content.Description);

            // 2. "+ Week Tips" shows and hides the week's tips.
            var weeks = RegionHost.Find<PlanWeek>(plan).ToArray();
            // Three week rows, matching the "3" in the Weeks stat above.
            Assert.Equal(3, weeks.Length);
            Assert.True(weeks[0].Tips.Hidden);
            weeks[0].Summary.TipsButton.PerformClick(null);
            Assert.False(weeks[0].Tips.Hidden);
            Assert.Equal("- Week Tips", weeks[0].Summary.TipsButton.Title);
            weeks[0].Summary.TipsButton.PerformClick(null);
            Assert.True(weeks[0].Tips.Hidden);

            // 3. A workout tile puts the workout's panel over the plan's; the arrow goes back.
            var tile = RegionHost.Find<PlanSingleWorkoutDay>(weeks[0]).First();
            tile.PerformClick(null);
            // The workout's view model is added after the plan's, so the Modal region now holds
            // two items and the workout is at index 1.
            var workout = Assert.IsType<WorkoutViewModel>(_plans.Shell.Engine.ItemsInRegion(RegionNames.Modal)[1]);
            Assert.Equal(tile.Model.Name, workout.Name);
            Assert.True(plan.Hidden);
            var arrow = RegionHost.Find<CloseModalButton>(modal.View).Single();
            arrow.PerformClick(null);
            // The arrow removes only the top item, leaving the same plan view model as the single
            // item.
            Assert.Same(controller.ViewModel, _plans.Shell.Engine.ItemsInRegion(RegionNames.Modal).Single());
            Assert.False(plan.Hidden);

            // 4. Add to Calendar opens the plan's page online.
            var output = new StringWriter();
            var console = Console.Out;
            // The start button's effect shows up only as an "open: " line on standard output, so
            // the output is captured. The finally block puts the real console back even if the
            // click throws.
            Console.SetOut(output);
            try
            {
                plan.Header.StartButton.PerformClick(null);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Single fails unless there is exactly one "open: " line. Trim removes a trailing
            // carriage return before the text is parsed as a Uri.
            var url = new Uri(output.ToString().Split('\n').Single(x => x.StartsWith("open: ")).Substring("open: ".Length).Trim());
            Assert.Equal("/plans/1", url.AbsolutePath);
            Assert.EndsWith("utm_medium=Mac", url.Query);

            // 5. The arrow closes the panel, the close button returns to the tiles.
            arrow.PerformClick(null);
            // The second arrow press empties the Modal region completely.
            Assert.Empty(_plans.Shell.Engine.ItemsInRegion(RegionNames.Modal));
            screen.CloseButton.PerformClick(null);
            Assert.IsType<PlanPhasesView>(_plans.Screen);
        }
    }
}
