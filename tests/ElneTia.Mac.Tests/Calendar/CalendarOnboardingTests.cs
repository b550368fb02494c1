using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.SignIn;
using Foundation;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// The calendar's introduction on the first visit. In the sign-in tests' collection: its button opens a page.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class CalendarOnboardingTests
    {
        [Fact]
        public async Task TheFirstVisitShowsTheIntroductionOnceWithAddPlanOnAPlanAndTryNowOtherwise()
        {
            using var calendar = await CalendarHost.Start();
            var shown = calendar.Host.Screens.Shown;
            CalendarOnboardingViewModel[] Cards() => shown.Where(x => x.Region == RegionNames.Notification).Select(x => x.Item).OfType<CalendarOnboardingViewModel>().ToArray();

            // Alex has workouts scheduled from today on: on a plan, the card offers "Add Plan".
            NSUserDefaults.StandardUserDefaults.SetBool(false, DesktopCalendarOnboardingService.ShownKey);
            calendar.NewCalendar();
            var card = Assert.Single(Cards());
            Assert.True(card.IsOnPlan);
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await card.Confirm.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            var opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Single(x => x.Contains("/calendar"));
            Assert.Equal("calendar", new Uri(opened.Substring("open: ".Length)).AbsolutePath.Trim('/'));

            // Shown once: a later visit shows nothing.
            calendar.NewCalendar();
            Assert.Single(Cards());

            // Without scheduled workouts ahead the member is not on a plan, and the card offers "Try Now".
            var database = calendar.Host.Database;
            foreach (var scheduled in database.Get<ICanQueryByLinq<PlannedActivity>>().Query().ToList().Where(x => x.WorkoutId != null && x.Date >= DateTime.Today))
                database.Get<ICanDelete<PlannedActivity>>().Delete(scheduled);
            database.UnitOfWork.Commit();
            NSUserDefaults.StandardUserDefaults.SetBool(false, DesktopCalendarOnboardingService.ShownKey);
            calendar.NewCalendar();
            Assert.Equal(2, Cards().Length);
            Assert.False(Cards().Last().IsOnPlan);
            Assert.True(NSUserDefaults.StandardUserDefaults.BoolForKey(DesktopCalendarOnboardingService.ShownKey));
        }
    }
}
