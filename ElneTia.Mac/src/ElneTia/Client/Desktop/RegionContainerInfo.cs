using System;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// One region container registration: the region, the region hosting its container and how
    /// the container is built.
    /// </summary>
    public class RegionContainerInfo
    {
        public RegionContainerInfo(string regionName, string hostRegionName, Type containerType, Func<object> create)
        {
            RegionName = regionName;
            HostRegionName = hostRegionName;
            ContainerType = containerType;
            Create = create;
        }

        public string RegionName { get; }

        public string HostRegionName { get; }

        public Type ContainerType { get; }

        public Func<object> Create { get; }
    }
}
