using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Regions
{
    /// <summary>
    /// Represents a <see cref="TabRegion"/> where the tabs are shown on the side.
    /// </summary>
    public class MainNavigationTabRegion : TabRegion
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainNavigationTabRegion"/> class.
        /// </summary>
        /// <param name="contentContainer">The view where the content will be presented.</param>
        /// <param name="tabContainer">The view where the tabs will be presented.</param>
        public MainNavigationTabRegion(View contentContainer, View tabContainer)
            : base(contentContainer, tabContainer)
        { }

        /// <summary>
        /// Creates the tab.
        /// </summary>
        /// <param name="title">The title of the tab.</param>
        /// <returns>
        /// The <see cref="Button"/>.
        /// </returns>
        protected override Button CreateTab(string title)
        {
            // Main navigation tabs only set the title and keep the button's default layout
            // settings.
            return new MainNavigationButton
                        {
                            Title = title
                        };
        }
    }
}
