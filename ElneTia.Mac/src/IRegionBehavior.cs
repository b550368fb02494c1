using ElneTia.Mac.Regions;

namespace ElneTia.Mac
{
    /// <summary>
    /// For each show, BeforeShown is called before OnShown, with the same region and item.
    /// </summary>
    public interface IRegionBehavior
    {
        /// <summary>
        /// Executed before a view is shown. Can be used to clear old view data.
        /// </summary>
        void BeforeShown(Region region, object item);

        /// <summary>
        /// Executed after a view is shown. Can be used to create view callbacks.
        /// </summary>
        void OnShown(Region region, object item);
    }
}
