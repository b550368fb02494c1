/*
 * Maps each region name to a Registration that holds everything set up for that region: controller
 * strategies per view-model type, item factories, behaviors, sibling regions and the Region view
 * once attached. Registrations are created lazily by almost any lookup, so strategies, behaviors
 * and items can be registered before the Region view exists. When SetRegion attaches a view, the
 * registration becomes the region's controller creator, initializes its strategies and shows its
 * stored items. Showing an item runs the behaviors' BeforeShown, passes the item to the Region,
 * hides sibling regions, then runs OnShown. Removing an item hands its controller to the matching
 * strategy, which either keeps it cached or disposes it later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using TinyIoC;
using ElneTia.Client.Desktop;
using ElneTia.Interfaces;
using ElneTia.Mac.Regions;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac
{
    public class PresentationEngine : ElneTia.Client.Desktop.PresentationEngine, IRegionRegistry
    {
        /// <summary>
        /// Keyed by region name. Entries are added by GetOrCreateRegistration and removed only by
        /// Deregister.
        /// </summary>
        private readonly IDictionary<string, Registration> _registrations = new Dictionary<string, Registration>();

        public PresentationEngine(IAccessor accessor)
            : base(accessor)
        {
        }

        /// <summary>
        /// Creates an empty registration if the name is unknown; returns the first registered
        /// behavior of the requested type, or default if none.
        /// </summary>
        public override TBehavior GetBehavior<TBehavior>(string regionName)
        {
            return GetOrCreateRegistration(regionName).GetBehaviors().OfType<TBehavior>().FirstOrDefault();
        }

        public override object[] ItemsInRegion(string regionName)
        {
            return GetOrCreateRegistration(regionName).GetItems();
        }

        protected override bool HasRegionContainer(string regionName, object container)
        {
            return GetOrCreateRegistration(regionName).HasRegionContainer(container);
        }

        /// <summary>
        /// Unlike most lookups this creates no entry. It is true only when a Region view has been
        /// attached.
        /// </summary>
        public override bool RegionExists(string regionName)
        {
            return _registrations.ContainsKey(regionName) && _registrations[regionName].Region != null;
        }

        protected override void RegisterWithRegion<TItem>(string regionName, Func<TItem> getItem)
        {
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));
            if (getItem == null) throw new ArgumentNullException(nameof(getItem));

            GetOrCreateRegistration(regionName).RegisterWithRegion(getItem);
        }

        protected override void RemoveFromRegion(string regionName, object item)
        {
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));
            if (item == null) throw new ArgumentNullException(nameof(item));

            Log($"RemoveFromRegion({regionName}, {item}) - Starting");

            var timer = Stopwatch.StartNew();
            GetOrCreateRegistration(regionName).Remove(item);
            timer.Stop();

            Log($"RemoveFromRegion({regionName}, {item}) - Complete {timer.Elapsed}");
        }

        /// <summary>
        /// Indexes the dictionary directly instead of creating an entry, so an unknown name throws
        /// KeyNotFoundException. A known name without a Region throws InvalidOperationException
        /// from Show. Either exception is written to LogWriter and rethrown.
        /// </summary>
        protected override void ShowInRegion(string regionName, object item)
        {
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));
            if (item == null) throw new ArgumentNullException(nameof(item));

            Log($"ShowInRegion({regionName}, {item}) - Starting");

            var timer = Stopwatch.StartNew();
            try
            {
                _registrations[regionName].Show(item);
            }
            catch (Exception e)
            {
                LogWriter.WriteLine(e.ToString());
                throw;
            }
            timer.Stop();

            Log($"ShowInRegion({regionName}, {item}) - Complete {timer.Elapsed}");
        }

        /// <summary>
        /// Attaching a second Region under the same name throws InvalidOperationException from
        /// SetRegion.
        /// </summary>
        public void Register(string regionName, Region region)
        {
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));
            if (region == null) throw new ArgumentNullException(nameof(region));

            GetOrCreateRegistration(regionName).SetRegion(region);
        }

        /// <summary>
        /// A supplied controllerFunc takes precedence over InstanceCreator. Registering the same
        /// TViewModel twice for one region throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void Register<TViewModel, TViewController>(string regionName, bool cache = false, bool preload = false, Func<TViewController> controllerFunc = null) where TViewController : class, IViewController
        {
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));

            GetOrCreateRegistration(regionName).Register<TViewModel>(cache, preload, () =>
            {
                if (controllerFunc != null)
                {
                    return controllerFunc.Invoke();
                }
                return InstanceCreator.CreateInstance<TViewController>();
            });
        }

        /// <summary>
        /// The entry is removed before Clear, which removes every shown item and detaches the
        /// Region. Unknown names are ignored.
        /// </summary>
        public void Deregister(string regionName)
        {
            if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));
            if (_registrations.ContainsKey(regionName))
            {
                var registration = _registrations[regionName];
                _registrations.Remove(regionName);
                registration.Clear();
            }
        }

        /// <summary>
        /// Both names must already have entries, or the indexer throws KeyNotFoundException. Each
        /// side records the other's Region as it is at the time of this call.
        /// </summary>
        public void RegisterSiblings(string regionOne, string regionTwo)
        {
            if (regionOne == null) throw new ArgumentNullException(nameof(regionOne));
            if (regionTwo == null) throw new ArgumentNullException(nameof(regionTwo));

            _registrations[regionOne].AddSibling(_registrations[regionTwo].Region);
            _registrations[regionTwo].AddSibling(_registrations[regionOne].Region);
        }

        Registration GetOrCreateRegistration(string regionName)
        {
            if (!_registrations.ContainsKey(regionName))
            {
                _registrations.Add(regionName, new Registration(this, regionName));
            }

            return _registrations[regionName];
        }

        public void Register(string regionName, IRegionBehavior behavior)
        {
            GetOrCreateRegistration(regionName).Register(behavior);
        }

        public Region Get(string regionName)
        {
            return GetOrCreateRegistration(regionName).Region;
        }

        /// <summary>
        /// Per-region state and the IRegionViewControllerCreator the attached Region uses to map
        /// items to controllers.
        /// </summary>
        class Registration : IRegionViewControllerCreator
        {
            private readonly PresentationEngine _presentationEngine;

            private readonly Dictionary<Type, ControllerStrategy> _strategies = new Dictionary<Type, ControllerStrategy>();
            private readonly List<Func<object>> _itemFuncs = new List<Func<object>>();
            private readonly List<Region> _siblingRegions = new List<Region>();

            private readonly List<IRegionBehavior> _behaviors = new List<IRegionBehavior>();

            public Registration(PresentationEngine presentationEngine, string regionName)
            {
                if (presentationEngine == null) throw new ArgumentNullException(nameof(presentationEngine));
                if (string.IsNullOrWhiteSpace(regionName)) throw new ArgumentNullException(nameof(regionName));

                _presentationEngine = presentationEngine;
                RegionName = regionName;
            }

            public Region Region { get; private set; }

            public string RegionName { get; }

            public object[] GetItems()
            {
                // With no Region attached, returns a new empty array.
                return Region?.Items ?? new object[] {};
            }

            public List<IRegionBehavior> GetBehaviors()
            {
                // Returns a copy, so callers cannot change the registered list.
                return _behaviors.ToList();
            }

            public bool HasRegionContainer(object container)
            {
                var viewController = container as IViewController;
                // Only IViewController containers can match; anything else, or no Region, gives
                // false.
                return viewController != null ? Region?.Contains(viewController) ?? false : false;
            }

            public void Register(IRegionBehavior behavior)
            {
                if (behavior == null) throw new ArgumentNullException(nameof(behavior));
                _behaviors.Add(behavior);
                
            }

            /// <summary>
            /// Keyed by the exact view-model type, and a duplicate key throws. If a Region is
            /// already attached the strategy is initialized now; otherwise SetRegion initializes
            /// it.
            /// </summary>
            public void Register<TItem>(bool cache, bool preload, Func<IViewController> func)
            {
                if (func == null) throw new ArgumentNullException(nameof(func));
                var strategy = new ControllerStrategy(func, cache, preload);
                _strategies.Add(typeof(TItem), strategy);
                if (Region != null)
                {
                    strategy.Initialize();
                }
            }

            /// <summary>
            /// The factory is kept and called again on every later SetRegion with a non-null
            /// region. If a region is attached now, the item is created and shown immediately.
            /// </summary>
            public void RegisterWithRegion<TItem>(Func<TItem> func)
            {
                if (func == null) throw new ArgumentNullException(nameof(func));
                // Re register later if cleared from ViewModels
                _itemFuncs.Add(() => func());
                if (Region != null)
                {
                    Show(func());
                }

            }

            public void AddSibling(Region region)
            {
                _siblingRegions.Add(region);
            }

            /// <summary>
            /// Removes the shown items one by one, then detaches the Region. SetRegion(null) still
            /// initializes strategies and raises OnRegionsChanged.
            /// </summary>
            public void Clear()
            {
                foreach (var item in GetItems())
                {
                    Remove(item);
                }
                SetRegion(null);
            }

            /// <summary>
            /// The Region calls back with each removed controller. MainContentViewController is
            /// never disposed here. A strategy is found by the item's exact runtime type. Items
            /// with no strategy, such as a controller shown directly, have their controller
            /// disposed at once.
            /// </summary>
            public void Remove(object item)
            {
                if (item == null) throw new ArgumentNullException(nameof(item));
                Region?.Remove(item, controller =>
                {
                    if (controller is MainContentViewController)
                    {
                        return;
                    }
                    var type = item.GetType();
                    if (_strategies.ContainsKey(type))
                    {
                        _strategies[type].HandleRemoved(controller, Region);
                    }
                    else
                    {
                        controller?.Dispose();
                    }
                });
            }

            /// <summary>
            /// Replacing one Region with another throws, null over null is a no-op, and null over a
            /// Region detaches it. After assigning, it becomes the controller creator, initializes
            /// strategies (building preloaded controllers), re-shows stored items and notifies the
            /// engine.
            /// </summary>
            public void SetRegion(Region region)
            {
                if (Region != null && region != null)
                    throw new InvalidOperationException($"The region {RegionName} is already registered with the PresentationEngine");

                if (Region == null && region == null) return;

                Region = region;

                if (region != null)
                {
                    region.ControllerCreator = this;
                }

                // initialize cached items
                foreach (var strategy in _strategies.Values)
                {
                    strategy?.Initialize();
                }

                if (region != null)
                {
                    foreach (var item in _itemFuncs)
                    {
                        Show(item());
                    }
                }
                _presentationEngine.OnRegionsChanged();
            }

            /// <summary>
            /// Requires an attached Region. Behaviors' BeforeShown runs before Region.Show,
            /// siblings are hidden after it, and OnShown runs last.
            /// </summary>
            public void Show(object item)
            {
                if (item == null) throw new ArgumentNullException(nameof(item));
                if (Region == null)
                {
                    throw new InvalidOperationException($"A region {RegionName} has not been registered");
                }

                foreach (var behavior in _behaviors)
                {
                    behavior?.BeforeShown(Region, item);
                }

                Region.Show(item);

                foreach (var siblingRegion in _siblingRegions)
                {
                    siblingRegion.View.Hidden = true;
                }

                foreach (var behavior in _behaviors)
                {
                    behavior?.OnShown(Region, item);
                }

            }

            /// <summary>
            /// An item that is already a controller is returned as is. Any other item needs a
            /// strategy for its exact type, or InvalidOperationException is thrown.
            /// </summary>
            IViewController IRegionViewControllerCreator.GetOrCreateFor(object item)
            {
                if (item == null) throw new ArgumentNullException(nameof(item));

                var viewController = item as IViewController;
                if (viewController != null)
                {
                    return viewController; // Allows you to show an existing view controller
                }

                var type = item.GetType();
                if (!_strategies.ContainsKey(type))
                {
                    throw new InvalidOperationException($"Unable to locate/create a controller for type '{type}' in region '{RegionName}'");
                }
                return _strategies[type]?.GetController(Region);
            }

            /// <summary>
            /// Creates controllers for one view-model type, optionally caching one instance and
            /// building it eagerly when Preload is also set.
            /// </summary>
            class ControllerStrategy
            {
                private bool _initialized;
                private IViewController _controller;

                public ControllerStrategy(Func<IViewController> func, bool cache, bool preload)
                {
                    if (func == null) throw new ArgumentNullException(nameof(func));
                    Cache = cache;
                    Func = func;
                    Preload = preload;
                }

                public bool Cache { get; }
                public Func<IViewController> Func { get; }
                public bool Preload { get; }

                /// <summary>
                /// Without Cache every call builds a new controller. With Cache the single instance
                /// is reused unless it is already in the region, in which case a new, uncached one
                /// is built. For example, if cached controller C is showing, a second item of that
                /// type gets a fresh controller and C stays cached.
                /// </summary>
                public IViewController GetController(Region region)
                {
                    if (!_initialized)
                    {
                        Initialize();
                    }
                    if (!Cache || _controller != null && region.Contains(_controller))
                    {
                        return Func.Invoke();
                    }
                    return _controller ?? (_controller = Func.Invoke());
                }

                /// <summary>
                /// Runs at most once. Only Cache together with Preload builds the controller
                /// eagerly, and a null View then throws a plain Exception.
                /// </summary>
                public void Initialize()
                {
                    if (_initialized) return;
                    _initialized = true;

                    if (Cache && Preload)
                    {
                        _controller = Func.Invoke();
                        if (_controller.View == null)
                        {
                            throw new Exception();
                        }
                    }
                }

                public void HandleRemoved(IViewController controller, Region region)
                {
                    // The cached controller is kept for reuse. A panel's controller stays until the
                    // modal region next slides in, so what it queues on the window's report of the
                    // modal closing (saving notes, resetting inputs) meets it whole. Any other
                    // controller is disposed later through the main-thread queue, not inline.
                    if (!Cache || _controller != controller)
                    {
                        // Take(1) ends the subscription after the first ShowComplete value, so
                        // this path disposes each removed controller at most once.
                        if (region is ModalRegion modal)
                            modal.ShowComplete.Take(1).Subscribe(_ => controller?.Dispose());
                        else
                            AppDelegate.BeginInvokeOnMainThread(() => controller?.Dispose());
                    }
                }
            }
        }
    }
}
