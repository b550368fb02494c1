/*
 * Registers which container type holds each region and where that container is shown, then builds
 * each container at most once and keeps it. Register adds the registration and may build at once,
 * GetInfo finds it by region name, and Get returns the kept container or builds it through the
 * accessor.
 */
using System;
using System.Collections.Generic;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// Keeps the region container registrations and the one container built for each.
    /// </summary>
    public class RegionContainerManager : IRegionContainerManager
    {
        private readonly IAccessor _accessor;
        private readonly Dictionary<string, RegionContainerInfo> _infos = new Dictionary<string, RegionContainerInfo>();
        /// <summary>
        /// Keyed by the registration object. RegionContainerInfo does not override Equals, so a
        /// lookup needs the same instance that GetInfo returns.
        /// </summary>
        private readonly Dictionary<RegionContainerInfo, object> _containers = new Dictionary<RegionContainerInfo, object>();

        public RegionContainerManager(IAccessor accessor)
        {
            if (accessor == null) throw new ArgumentNullException(nameof(accessor));
            _accessor = accessor;
        }

        public void Register<TContainer>(string regionName, string hostRegionName, bool preload) where TContainer : class
        {
            // Blank or whitespace names throw ArgumentNullException, not ArgumentException.
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));
            if (string.IsNullOrWhiteSpace(hostRegionName)) throw new ArgumentNullException(nameof(hostRegionName));

            // Create defers to the accessor, which Get calls at most once for each registration.
            var info = new RegionContainerInfo(regionName, hostRegionName, typeof(TContainer), () => _accessor.Get<TContainer>());
            // Registering the same region twice throws ArgumentException from Dictionary.Add.
            _infos.Add(regionName, info);

            if (preload)
            {
                Get(info, true);
            }
        }

        public RegionContainerInfo GetInfo(string regionName)
        {
            RegionContainerInfo info;
            // A null region name returns null, rather than the dictionary's ArgumentNullException.
            return regionName != null && _infos.TryGetValue(regionName, out info) ? info : null;
        }

        public object Get(RegionContainerInfo info, bool create)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            object container;
            // With create false and nothing built yet, the method returns null.
            if (!_containers.TryGetValue(info, out container) && create)
            {
                container = info.Create();
                _containers.Add(info, container);
            }
            return container;
        }
    }
}
