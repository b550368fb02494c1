using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Regions
{
    /// <summary>
    /// Workouts specific tab region.
    /// </summary>
    /// <seealso cref="ElneTia.Mac.Regions.TabRegion" />
    public class WorkoutsTabRegion : TabRegion
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkoutsTabRegion"/> class.
        /// </summary>
        /// <param name="contentContainer"></param>
        /// <param name="tabContainer"></param>
        public WorkoutsTabRegion(View contentContainer, View tabContainer)
            : base(contentContainer, tabContainer)
        {
        }
        #region Properties

        /// <summary>
        /// Creates the tab.
        /// </summary>
        /// <param name="title">The title of the tab.</param>
        /// <returns>The <see cref="Button" />.</returns>
        protected override Button CreateTab(string title)
        {
            // Autoresizing masks are turned off, so the tab container's constraints decide where
            // these buttons go.
            return new WorkoutsTabButton
                        {
                            Title = title,
                            TranslatesAutoresizingMaskIntoConstraints = false
                        };
        }

        /// <summary>
        /// Adds a plain "|" text block between tabs. It is not a Button, so Show never changes its
        /// state.
        /// </summary>
        public void AddSeparator()
        {
            TabContainer.AddSubview(new TextBlock()
            {
                FontSize = 16f,
                StringValue = "|",
                TextColor = Colors.CharcoalLight
            });
        }

        #endregion
    }
}
