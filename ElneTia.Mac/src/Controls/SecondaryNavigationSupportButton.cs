/*
 * Secondary navigation button that fills the base class's icon slot with the support icon in
 * white, drawn at the location the base Draw supplies, (22, 16).
 */
using System;
using CoreGraphics;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class SecondaryNavigationSupportButton : SecondaryNavigationButton
    {
        public SecondaryNavigationSupportButton()
        {
        }

        public SecondaryNavigationSupportButton(IntPtr handle) : base(handle)
        {
        }

        protected override void DrawIcon(CGPoint location)
        {
            Icons.DrawSupportIcon(.35f, Colors.White, location);
        }
    }
}
