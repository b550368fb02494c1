using System.Linq;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.Tests.Plans
{
    /// <summary>
    /// The program's window (ShellHost: its container, Bootstrapper's regions and the real presentation
    /// engine) with alex paid, signed in and synced, on the Training Plans tab with the phase tiles shown.
    /// </summary>
    public sealed class PlansHost
    {
        private PlansHost(ShellHost shell)
        {
            Shell = shell;
        }

        public ShellHost Shell { get; }

        public ContentRegion Region => (ContentRegion) Shell.Get<IRegionRegistry>().Get(RegionNames.Plans);

        /// <summary>
        /// The screen the Plans region shows.
        /// </summary>
        public NSView Screen => Region.View.Subviews.Single();

        public static PlansHost Open()
        {
            var shell = ShellHost.Instance;
            shell.SignInForRides();
            ((NSButton) shell.Find("Training Plans")).PerformClick(null);
            var plans = new PlansHost(shell);
            // Back to the tiles, as the close buttons do, whatever an earlier test left there.
            if (!(plans.Screen is PlanPhasesView))
            {
                shell.Engine.RemoveAll(RegionNames.Plans);
                shell.Engine.Add<PlanPhasesViewModel>(RegionNames.Plans);
            }
            return plans;
        }
    }
}
