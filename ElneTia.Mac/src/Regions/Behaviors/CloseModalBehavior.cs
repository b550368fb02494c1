using ElneTia.Client.Desktop;

namespace ElneTia.Mac.Regions.Behaviors
{
    /// <summary>
    /// A behavior concrete class that will close the currently open modal.
    /// </summary>
    /// <seealso cref="RegionBehavior"/>
    public class CloseModalBehavior : RegionBehavior
    {

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CloseModalBehavior"/> class.
        /// </summary>
        /// <param name="presentationEngine">The presentation engine.</param>
        public CloseModalBehavior(IPresentationEngine presentationEngine)
            : base(presentationEngine)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clears the modal region before each item is shown, so at most the incoming content stays
        /// visible.
        /// </summary>
        public override void BeforeShown(Region region, object item)
        {
            PresentationEngine.RemoveAll(RegionNames.Modal);
        }
        #endregion
    }
}
