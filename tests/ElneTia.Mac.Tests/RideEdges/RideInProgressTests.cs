using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.RideEdges
{
    /// <summary>
    /// Job 5: the ride-in-progress card runs what the ride code gave it for Resume and Start New; Close runs neither.
    /// </summary>
    public class RideInProgressTests
    {
        [Fact]
        public async Task Resume_and_start_new_run_the_ride_codes_choice_and_close_runs_none()
        {
            using var host = new SignInHost("http://localhost:5080/");
            var chosen = "";
            RideInProgressViewModel Card()
            {
                var card = host.Get<RideInProgressViewModel>();
                card.ResumeRide = () => chosen += "resume ";
                card.StartNewRide = () => chosen += "new ";
                return card;
            }

            await Card().Close.Execute();
            await Card().Resume.Execute();
            await Card().StartNew.Execute();

            Assert.Equal("resume new ", chosen);
        }
    }
}
