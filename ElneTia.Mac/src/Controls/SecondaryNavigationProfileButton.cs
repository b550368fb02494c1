/*
 * Secondary navigation button that fills the base class's icon slot with the profile icon, drawn
 * at the location the base Draw supplies, (22, 16).
 */
using System;
using CoreGraphics;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class SecondaryNavigationProfileButton : SecondaryNavigationButton
    {
        public SecondaryNavigationProfileButton()
        {
        }

        public SecondaryNavigationProfileButton(IntPtr handle) : base(handle)
        {
        }

        protected override void DrawIcon(CGPoint location)
        {
            Icons.DrawProfileIcon(.35f, location);
        }
    }
}
