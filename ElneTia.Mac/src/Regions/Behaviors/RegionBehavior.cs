using System;
using ElneTia.Client.Desktop;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac.Regions.Behaviors
{
    /// <summary>
    /// Abstract region behavior definition.
    /// </summary>
    /// <seealso cref="IRegionBehavior"/>
    public abstract class RegionBehavior : IRegionBehavior
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RegionBehavior"/> class.
        /// </summary>
        /// <param name="presentationEngine">The presentation engine.</param>
        /// <exception cref="ArgumentNullException"><paramref name="presentationEngine"/> is <c>null</c>.</exception>
        public RegionBehavior(IPresentationEngine presentationEngine)
        {
            // Every behavior depends on the engine, so a null engine is rejected at construction.
            if (presentationEngine == null) throw new ArgumentNullException(nameof(presentationEngine));
            PresentationEngine = presentationEngine;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the presentation engine.
        /// </summary>
        /// <value>The presentation engine.</value>
        public IPresentationEngine PresentationEngine { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Called right before the item is shown to the region.
        /// </summary>
        /// <param name="region">The <see cref="Region"/> the item will be shown.</param>
        /// <param name="item">The item being shown.</param>
        public virtual void BeforeShown(Region region, object item) { }

        /// <summary>
        /// Called right after the item is shown to the region.
        /// </summary>
        /// <param name="region">The <see cref="Region"/> the item was shown.</param>
        /// <param name="item">The item being shown.</param>
        public virtual void OnShown(Region region, object item)
        {
        }
        #endregion
    }
}
