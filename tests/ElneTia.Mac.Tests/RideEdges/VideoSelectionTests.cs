/*
 * Drives the video selection shown before a video ride. Each Select call gets a fresh view model
 * from the sign-in host, points its StartRide at a list and shows it in the ride region. A chosen
 * file starts one ride with its path, and a skip starts one with null; each takes the selection
 * out of the ride region. Buying only prints an open line to the console and starts nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.RideEdges
{
    /// <summary>
    /// Job 6: the video selection before a video ride. In the sign-in tests' collection: purchase opens a page.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class VideoSelectionTests
    {
        [Fact]
        public async Task A_chosen_file_or_skipping_starts_the_ride_in_place_of_the_selection_and_purchase_opens_the_video_page()
        {
            using var host = new SignInHost("http://localhost:5080/");
            var started = new System.Collections.Generic.List<string>();
            RideVideoSelectViewModel Select()
            {
                var select = host.Get<RideVideoSelectViewModel>();
                select.StartRide = started.Add;
                select.VideoUrl = "https://videos.example/valley-roads.mp4";
                host.Screens.Show(RegionNames.Ride, select);
                return select;
            }

            // A temp file whose extension is swapped to MOV. IsValidFile accepts it but rejects
            // the same name ending in .txt.
            var file = Path.ChangeExtension(Path.GetTempFileName(), "MOV");
            File.WriteAllText(file, "");
            var chosen = Select();
            Assert.True(chosen.IsValidFile(file));
            Assert.False(chosen.IsValidFile(file + ".txt"));
            await chosen.UpdateVideoPath.Execute(file);
            var skipped = Select();
            await skipped.SkipVideo.Execute();
            File.Delete(file);

            Assert.Equal(new[] { file, null }, started);
            Assert.Equal((file, null), (chosen.VideoPath, skipped.VideoPath));
            Assert.Empty(host.Screens.ItemsInRegion(RegionNames.Ride));

            // Console output is captured only around the purchase and put back in finally, so a
            // failed purchase does not leave the console redirected.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await Select().PurchaseVideo.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("open: https://videos.example/valley-roads.mp4", output.ToString().Split('\n').Select(x => x.Trim()));
            // Still two: buying the video starts no ride.
            Assert.Equal(2, started.Count);
        }
    }
}
