using System;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// Shows view models in the named regions of the window; the regions find the controllers.
    /// </summary>
    public interface IPresentationEngine
    {
        /// <summary>
        /// Registers an item that is shown in the region each time the region is attached.
        /// </summary>
        void Register<TItem>(string regionName, Func<TItem> getItem);

        /// <summary>
        /// Gets an item from the accessor and shows it in the region.
        /// </summary>
        TItem Add<TItem>(string regionName) where TItem : class;

        void Show(string regionName, object item);

        void Remove(string regionName, object item);

        void RemoveAll(string regionName);

        object[] ItemsInRegion(string regionName);

        /// <summary>
        /// Shows, from the outermost in, the containers that hold the region.
        /// </summary>
        void ActivateRegionContainers(string regionName);
    }
}
