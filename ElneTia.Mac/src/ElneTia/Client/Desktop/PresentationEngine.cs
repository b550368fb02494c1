/*
 * Shows and removes items in named regions, while subclasses keep the regions themselves through
 * the abstract members. Show first asks the IRegionContainerManager which container holds the
 * region. When HasRegionContainer reports that this container is not in its host region,
 * ActivateRegionContainers walks up the chain of host regions and shows each container, outermost
 * first, before the item is shown. RegionsChanged fires only when a subclass calls
 * OnRegionsChanged.
 */
using System;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// Shows and removes items in named regions; the platform part keeps the regions. Showing in a
    /// region whose container is not in its host first shows the containers, outermost first.
    /// </summary>
    public abstract class PresentationEngine : IPresentationEngine
    {
        private FileLogWriter _logWriter;

        protected PresentationEngine(IAccessor accessor)
        {
            if (accessor == null) throw new ArgumentNullException(nameof(accessor));
            Accessor = accessor;
        }

        public event EventHandler RegionsChanged;

        protected IAccessor Accessor { get; }

        /// <summary>
        /// Built on the first Log call, so IFileLogger is resolved from the accessor only then.
        /// </summary>
        protected FileLogWriter LogWriter => _logWriter ?? (_logWriter = new FileLogWriter(Accessor.Get<IFileLogger>(), GetType()));

        public abstract TBehavior GetBehavior<TBehavior>(string regionName);

        public abstract object[] ItemsInRegion(string regionName);

        public abstract bool RegionExists(string regionName);

        public void Register<TItem>(string regionName, Func<TItem> getItem)
        {
            RegisterWithRegion(regionName, getItem);
        }

        public TItem Add<TItem>(string regionName) where TItem : class
        {
            // Whether this is a new or a shared instance depends on how TItem is registered with
            // the accessor.
            var item = Accessor.Get<TItem>();
            Show(regionName, item);
            return item;
        }

        public void Show(string regionName, object item)
        {
            var info = Accessor.Get<IRegionContainerManager>().GetInfo(regionName);
            // Passing true to Get builds the container if it is missing. A region with no
            // registration skips straight to ShowInRegion.
            if (info != null && !HasRegionContainer(info.HostRegionName, Accessor.Get<IRegionContainerManager>().Get(info, true)))
            {
                ActivateRegionContainers(regionName);
            }
            ShowInRegion(regionName, item);
        }

        public void Remove(string regionName, object item)
        {
            RemoveFromRegion(regionName, item);
        }

        public void RemoveAll(string regionName)
        {
            foreach (var item in ItemsInRegion(regionName))
            {
                RemoveFromRegion(regionName, item);
            }
        }

        public void ActivateRegionContainers(string regionName)
        {
            var manager = Accessor.Get<IRegionContainerManager>();
            var info = manager.GetInfo(regionName);
            if (info == null)
            {
                return;
            }

            // Recursion ends at a region with no registration. For example, with Detail hosted in
            // Main, Main hosted in Root, and Root unregistered, Main's container is shown in Root,
            // then Detail's container in Main.
            ActivateRegionContainers(info.HostRegionName);
            ShowInRegion(info.HostRegionName, manager.Get(info, true));
        }

        public void OnRegionsChanged()
        {
            RegionsChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void Log(string message)
        {
            LogWriter.WriteLine(message);
        }

        protected abstract bool HasRegionContainer(string regionName, object container);

        protected abstract void RegisterWithRegion<TItem>(string regionName, Func<TItem> getItem);

        protected abstract void RemoveFromRegion(string regionName, object item);

        protected abstract void ShowInRegion(string regionName, object item);
    }
}
