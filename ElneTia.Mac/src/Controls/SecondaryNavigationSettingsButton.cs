/*
 * Secondary navigation button that fills the base class's icon slot with the settings icon, drawn
 * at the location the base Draw supplies, (22, 16).
 */
using System;
using CoreGraphics;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class SecondaryNavigationSettingsButton : SecondaryNavigationButton
    {
        public SecondaryNavigationSettingsButton()
        {
        }

        public SecondaryNavigationSettingsButton(IntPtr handle) : base(handle)
        {
        }

        protected override void DrawIcon(CGPoint location)
        {
            Icons.DrawSettingsIcon(.35f, location);
        }
    }
}
