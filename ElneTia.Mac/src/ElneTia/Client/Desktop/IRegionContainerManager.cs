namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// Knows which container (a view controller) holds a region and in which region that container
    /// is shown.
    /// </summary>
    public interface IRegionContainerManager
    {
        /// <summary>
        /// Registers TContainer as the holder of regionName, itself shown in hostRegionName. With
        /// preload the container is built at once.
        /// </summary>
        void Register<TContainer>(string regionName, string hostRegionName, bool preload) where TContainer : class;

        /// <summary>
        /// The registration for the region, or null when no container holds it.
        /// </summary>
        RegionContainerInfo GetInfo(string regionName);

        /// <summary>
        /// The container of the registration; built when missing and create is set, else null.
        /// </summary>
        object Get(RegionContainerInfo info, bool create);
    }
}
