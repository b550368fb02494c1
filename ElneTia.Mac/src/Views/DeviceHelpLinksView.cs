/*
 * Lays out two 14-point link buttons on one row, Help Center on the left and Contact Support 30 to
 * its right, and exposes both as properties.
 */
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

        public DeviceHelpLinksView()
        {
            HelpCenterLink = new LinkButton { FontSize = 14f, Title = "Visit the Help Center", TranslatesAutoresizingMaskIntoConstraints = false };
            SupportLink = new LinkButton { FontSize = 14f, Title = "Contact Support", TranslatesAutoresizingMaskIntoConstraints = false };
            // Both links are added as subviews before the constraints below, since Auto Layout
            // needs them inside this view's hierarchy.
            AddSubview(HelpCenterLink);
            AddSubview(SupportLink);
            // Height comes from the Help Center link alone: 20 above it and 10 below it. Support
            // is tied only to that link, not to this view's right or bottom edge.
            this.AddConstraints(
                HelpCenterLink.AtLeftOf(this),
                HelpCenterLink.AtTopOf(this, 20f),
                HelpCenterLink.AtBottomOf(this, 10f),
                SupportLink.ToRightOf(HelpCenterLink, 30f),
                SupportLink.WithSameCenterY(HelpCenterLink));
        }
	}
}
