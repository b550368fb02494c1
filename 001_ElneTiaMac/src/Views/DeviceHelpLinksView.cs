using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class DeviceHelpLinksView : PaintedView
    {
        /// <summary>
        /// Get-only, so both links can be assigned only by a constructor of this class.
        /// </summary>
        public NSButton HelpCenterLink { get; }
        public NSButton SupportLink { get; }
	}
}
