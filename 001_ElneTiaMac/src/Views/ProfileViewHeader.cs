using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Exposes the avatar, name fields and logout button so the owner can fill them and handle
    /// logout.
    /// </summary>
    public class ProfileViewHeader : PaintedView
    {
        public NSImageView Avatar { get; }
        public TextBlock Title { get; }
        public TextBlock Name { get; }
        public TextBlock Username { get; }
        public TextBlock LeftParen;
        public TextBlock RightParen;
        public NSButton LogoutButton { get; }
    }
}
