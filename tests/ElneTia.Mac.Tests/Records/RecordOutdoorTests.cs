/*
 * Signs in as another member and renders that member's outdoor ride row through a real
 * CalendarViewController. The row fetches the ride's map image, and the test waits until the image
 * and its file both exist. The file's bytes must match the image the fake server makes for that
 * ride id. The region host's container gets the calendar host's member and onboarding services
 * before any view is built.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CoreGraphics;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Calendar;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    /// <summary>
    /// sam's outdoor ride in the calendar list: its row fetches the ride's map picture into the file store,
    /// a later calendar shows the kept one, and its past-ride panel opens without the favourite star.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class RecordOutdoorTests
    {
        [Fact]
        public async Task An_outdoor_rides_row_fetches_its_map_and_its_panel_opens()
        {
            using var calendar = await CalendarHost.Start("sam", "spin-easy-2");
            var regions = new RecordRegions(calendar);
            regions.Host.IoC.Register(calendar.Host.Get<IMemberService>());
            regions.Host.IoC.Register(calendar.Host.Get<ICalendarOnboardingService>());
            var viewModel = calendar.NewCalendar();
            var index = viewModel.Items.ToList().FindIndex(x => (x.Content as WorkoutRecordModel)?.IsOutside == true);
            var ride = (WorkoutRecordModel)viewModel.Items[index].Content;
            var file = Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "OutdoorRideImages", ride.Id + ".png");
            // Any image kept by an earlier run is deleted so the row has to fetch it again.
            if (File.Exists(file)) File.Delete(file);

            var view = new CalendarViewController { ViewModel = viewModel }.View;
            view.ListView.Frame = new CGRect(0, 0, 812, 600);
            // Asking for the outdoor ride's row view is what starts the fetch that the following
            // Until waits for.
            view.ListView.List.GetView(0, index, false);
            await RecordHost.Until(() => ride.OutsideImage != null && File.Exists(file));
            Assert.Equal(ApiServer.Avatar.Png(ride.Id), File.ReadAllBytes(file));

            // A new calendar's model for the same row finds the kept file, so its image is named
            // after the ride id.
            var again = (WorkoutRecordModel)calendar.NewCalendar().Items[index].Content;
            again.RequestOutsideRideImage();
            Assert.Equal(Path.GetFileName(file), again.OutsideImage.Name);

            // Selecting the ride from two days ago opens the past-ride panel. Its title and hidden
            // favourite star are checked next.
            await RecordHost.Select(viewModel, 2);
            Assert.Equal("Morning Loop", regions.Panel.Header.Title.StringValue);
            Assert.True(regions.Panel.Header.FavoriteButton.Hidden);
        }
    }
}
