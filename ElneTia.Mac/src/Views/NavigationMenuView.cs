/*
 * Builds the fixed secondary menu: Account, Settings and Support buttons stacked top to bottom at
 * full width. Each row is 50 points tall, so the menu's content height is 150 points.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views {
    public class NavigationMenuView : View {
        public NSButton ProfileButton { get; } = new SecondaryNavigationProfileButton{ Title = "Account", TranslatesAutoresizingMaskIntoConstraints = false };
        public NSButton SettingsButton { get; } = new SecondaryNavigationSettingsButton{ Title = "Settings", TranslatesAutoresizingMaskIntoConstraints = false };
        public NSButton SupportButton { get; } = new SecondaryNavigationSupportButton{ Title = "Support", TranslatesAutoresizingMaskIntoConstraints = false };

        public NavigationMenuView() {
            AddSubview(ProfileButton);
            AddSubview(SettingsButton);
            AddSubview(SupportButton);

            // The first row sets the height; the other two copy it through WithSameHeight.
            this.AddConstraints(
                ProfileButton.WithSameLeft(this),
                ProfileButton.WithSameTop(this),
                ProfileButton.WithSameRight(this),
                ProfileButton.Height().EqualTo(50));

            this.AddConstraints(
                SettingsButton.WithSameLeft(this),
                SettingsButton.Below(ProfileButton),
                SettingsButton.WithSameRight(this),
                SettingsButton.WithSameHeight(ProfileButton));

            // Pinning the last button to the bottom closes the vertical chain, so the three rows
            // decide the menu's height and no gap is left at the bottom.
            this.AddConstraints(
                SupportButton.WithSameLeft(this),
                SupportButton.Below(SettingsButton),
                SupportButton.WithSameRight(this),
                SupportButton.WithSameBottom(this),
                SupportButton.WithSameHeight(ProfileButton));
        }
    }
}
