using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;

using AppKit;

using ElneTia.Client;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services.Collections;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac.Regions
{
    /// <summary>
    /// Represents a <see cref="Region"/> that uses tabs to switch between children.
    /// </summary>
    public abstract class TabRegion : Region
    {
        #region Fields
        /// <summary>
        /// Set once by the first LoadView; until then Show registers items but never displays
        /// anything.
        /// </summary>
        private bool _initialized;
        private IViewController _activeViewController;
        private FileLogWriter _logWriter;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TabRegion"/> class.
        /// </summary>
        /// <param name="contentContainer">The view where the content will be presented.</param>
        /// <param name="tabContainer">The view where the tabs will be presented.</param>
        /// <exception cref="System.ArgumentNullException">Either <paramref name="contentContainer"/> or <paramref name="tabContainer"/> is <c>null</c>.</exception>
        protected TabRegion(View contentContainer, View tabContainer)
        {
            if (contentContainer == null) throw new ArgumentNullException("contentContainer");
            if (tabContainer == null) throw new ArgumentNullException("tabContainer");

            ContentContainer = contentContainer;
            TabContainer = tabContainer;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the content container.
        /// </summary>
        /// <value>The content container.</value>
        protected View ContentContainer { get; }

        /// <summary>
        /// Gets the log writer.
        /// </summary>
        /// <value>The log writer.</value>
        protected FileLogWriter LogWriter { get { return _logWriter ?? (_logWriter = new FileLogWriter(AppDelegate.Accessor.Get<IFileLogger>(), GetType())); } }

        /// <summary>
        /// Gets an <see cref="IObservable{T}"/> that emits when the selected tab has been changed.
        /// </summary>
        /// <value>The <see cref="IObservable{T}"/> that emits when the selected tab has been changed.</value>
        public IObservable<object> SelectionChanged
        {
            // Backed by a BehaviorSubject seeded with null, so a new subscriber first gets null,
            // or the last shown item once any tab has been shown.
            get { return _selectionChanged; }
        }

        /// <summary>
        /// Gets the tab container.
        /// </summary>
        /// <value>The tab container.</value>
        protected View TabContainer { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the tab.
        /// </summary>
        /// <param name="title">The title of the tab.</param>
        /// <returns>The <see cref="Button"/>.</returns>
        protected abstract Button CreateTab(string title);

        /// <summary>
        /// Logs the currently selected tab buttons and the item being navigated to. It must run
        /// before the button states change below so it records the old selection. Any exception is
        /// swallowed so logging cannot stop navigation.
        /// </summary>
        private void LogIt(object item)
        {
            try
            {
                var buttons = new List<string>();

                // Prefixes titles by button type so entries from the main navigation and workout
                // tabs can be told apart, e.g. "MainNav.Home".
                Func<NSButton, string> describeTab = i =>
                {
                    if (i is MainNavigationButton) return $"MainNav.{i.Title}";
                    if (i is WorkoutsTabButton) return $"WorkoutTab.{i.Title}";
                    return i.Title;
                };

                foreach (var b in TabContainer.Subviews.OfType<Button>().Where(x => x.ControlState == ControlState.Selected))
                {
                    buttons.Add(describeTab(b));
                }
                TrackingLastFileLogger.LastInstance
                    ?.WriteLine($"[AppFlow] - Navigating: '{string.Join(",", buttons)}' -> '{(item as ITitled)?.Title ?? item.GetType().Name}'", nameof(TabRegion));
            }
            catch (Exception e)
            {
                TrackingLastFileLogger.LastInstance
                    ?.WriteLine($"Exception occured while logging Tab Navigation change. {Environment.NewLine}{e}", nameof(TabRegion));
            }
        }

        /// <summary>
        /// Registers the item as a tab. A tab title is determined by <see cref="ITitled.Title"/>.
        /// </summary>
        /// <param name="title">The title of the registration. This is required for <paramref name="getItem"/>, never <c>null</c>.</param>
        /// <param name="getItem">The item.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="getItem"/> is <c>null</c>.</exception>
        public virtual void RegisterTab(string title, Func<object> getItem)
        {
            // CreateTab runs before the TabRegistration constructor, so a null getItem throws only
            // after a button has been created.
            var registration = new TabRegistration(CreateTab(title), getItem);
            // Reading registration.Item on click builds the item lazily the first time its tab is
            // used.
            registration.Button.Activated += (s, e) =>
                                                     {
                                                         this.Show(registration.Item);
                                                     };
            // Registrations is keyed by title, so each title identifies one tab. LoadView shows
            // whichever entry comes first.
            Registrations.Add(title, registration);
            TabContainer.AddSubview(registration.Button);

            //Ensure non-initialized tabs are shown when they're registered
            if (_initialized && Registrations.Count == 1)
            {
                this.Show(registration.Item);
            }
        }

        /// <summary>
        /// Registers the item as a tab. A tab title is determined by <see cref="ITitled.Title"/>.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="item"/> is <c>null</c>.</exception>
        public virtual void RegisterTab(object item)
        {
            // The title is ITitled.Title when available, otherwise the runtime type name, the same
            // fallback Show uses when looking up the registration.
            this.RegisterTab((item as ITitled)?.Title ?? item.GetType().Name, () => item);
        }

        /// <summary>
        /// Shows the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void Show(object item)
        {
            // An item that is not yet one of this region's controllers must implement ITitled. It
            // is auto-registered under its title and then given a controller.
            var vc = item as IViewController;
            if (vc == null || !Controllers.Contains(vc))
            {
                var titled = item as ITitled;
                if (titled == null)
                {
                    throw new ArgumentException($"Item needs to implement {nameof(ITitled)} to be shown in the {nameof(TabRegion)}", nameof(item));
                }

                if (!Registrations.ContainsKey(titled.Title))
                {
                    //Auto-register the item when shown if it isn't currently registered
                    RegisterTab(titled.Title, () => item);
                }

                vc = GetOrCreateControllerFor(item);
            }

            //Bail out in this case since we're already on that tab.
            if (!_initialized || _activeViewController == vc) return;

            // Logged before any state changes so the previous selection is still visible to LogIt.
            LogIt(item);
            var oldActive = _activeViewController;
            _activeViewController = vc;
            // The new controller gets WillAppear before the old one gets WillDisappear. Its
            // DidAppear comes last, after the old view is removed.
            vc.WillAppear();

            if (oldActive != null)
            {
                oldActive.WillDisappear();
            }

            // Recomputed here because a controller passed in directly skips the ITitled check
            // above and may fall back to its type name.
            var title = (item as ITitled)?.Title ?? item.GetType().Name;
            if (!Registrations.ContainsKey(title))
            {
                // logging to diagnose missing tab registrations
                TrackingLastFileLogger.LastInstance?.WriteLine($"{title}|{item}{Environment.NewLine}{new System.Diagnostics.StackTrace()}", nameof(TabRegion));
            }
            // The indexer throws when the title is not registered, which is why the diagnostic
            // line above is written first.
            var registration = Registrations[title];
            registration.Button.ControlState = ControlState.Selected;

            // The view is added and pinned to the container only once. Later switches to the same
            // tab reuse the existing constraints.
            if (!ContentContainer.Subviews.Contains(vc.View))
            {
                vc.View.TranslatesAutoresizingMaskIntoConstraints = false;
                ContentContainer.AddSubview(vc.View);
                ContentContainer.AddConstraints(vc.View.SameAs(ContentContainer));
            }

            // Emitted after the new tab is marked selected and before the other buttons are reset.
            _selectionChanged.OnNext(item);

            // Every other Button in the tab container is set back to Normal.
            foreach (var button in TabContainer.Subviews.OfType<Button>().Exclude(registration.Button))
            {
                button.ControlState = ControlState.Normal;
            }

            if (oldActive != null)
            {
                // The old view is removed only after the new view is already in the container.
                oldActive.View.RemoveFromSuperview();
                oldActive.DidDisappear();
            }

            vc.DidAppear();
        }

        /// <summary>
        /// Removes all items. For usage with  region types that allow
        /// multiple items to be shown (e.g. <see cref="StackRegion"/> or
        /// <see cref="TabRegion"/>).
        /// </summary>
        public override void RemoveAll()
        {
            // Only the controllers' views are detached. Registrations and button states are left
            // unchanged.
            Controllers.ForEach(c =>
            {
                c.WillDisappear();
                c.View.RemoveFromSuperview();
                c.DidDisappear();
            });
            _activeViewController = null;
        }

        /// <summary>
        /// Loads the content container.
        /// </summary>
        protected override void LoadView()
        {
            // View is assigned on every call, but the first tab is selected only on the first
            // call.
            View = TabContainer;

            if (_initialized) return;
            _initialized = true;

            // With no registrations yet, the first RegisterTab call after this point shows its own
            // tab.
            if (Registrations.Any() == false) return;

            var firstRegistration = Registrations.First();
            // ActiveLabel is set only here and in Select, not when Show runs from a tab click.
            ActiveLabel = firstRegistration.Key;
            this.Show(firstRegistration.Value.Item);
        }

        /// <summary>
        /// Selects the specified tab name.
        /// </summary>
        /// <param name="title">The title of teh tab.</param>
        public void Select(string title)
        {
            // An unknown title is ignored rather than thrown.
            if (!Registrations.ContainsKey(title)) return;
            ActiveLabel = title;
            this.Show(Registrations[title].Item);
        }

        /// <summary>
        /// Adds the child view controller. Not supported.
        /// </summary>
        /// <param name="child">The child view controller.</param>
        public override void AddChildViewController(IViewController child)
        {
            // No-Op for this type of region.
        }

        /// <summary>
        /// Removes the child view controller. Not supported.
        /// </summary>
        /// <param name="child">The child view controller.</param>
        public override void RemoveChildViewController(IViewController child)
        {
            // No-Op for this type of region.
        }
        #endregion
        #region IViewController Members
        /// <summary>
        /// Method called when view is about to appear on screen.
        /// </summary>
        public override void WillAppear()
        {
            // Re-adds the active view that DidDisappear removed, with fresh constraints each time.
            base.WillAppear();
            if (_activeViewController != null)
            {
                _activeViewController.WillAppear();
                _activeViewController.View.TranslatesAutoresizingMaskIntoConstraints = false;
                ContentContainer.AddSubview(_activeViewController.View);
                ContentContainer.AddConstraints(_activeViewController.View.SameAs(ContentContainer));
            }
        }

        /// <summary>
        /// Method called when view did appear on screen.
        /// </summary>
        public override void DidAppear()
        {
            base.DidAppear();

            if (_activeViewController != null) _activeViewController.DidAppear();
        }

        /// <summary>
        /// Method called when view is about to disappear from screen.
        /// </summary>
        public override void WillDisappear()
        {
            base.WillDisappear();
            if (_activeViewController != null) _activeViewController.WillDisappear();
        }

        /// <summary>
        /// Method called when view did disappear from screen.
        /// </summary>
        public override void DidDisappear()
        {
            base.DidDisappear();

            if (_activeViewController != null)
            {
                // Detached so the next WillAppear can add it again without duplicating it.
                _activeViewController.View.RemoveFromSuperview();
                _activeViewController.DidDisappear();
            }
        }
        #endregion

        protected readonly IDictionary<string, TabRegistration> Registrations = new OrderedDictionary<string, TabRegistration>();
        private readonly ISubject<object> _selectionChanged = new BehaviorSubject<object>(null);

        #region Properties

        #region Overrides of Region

        /// <summary>
        /// Indicates if <see cref="Region.RemoveAll"/> is allowed to dispose
        /// of the view models returned by <see cref="Region.GetOrCreateControllerFor"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow resetting view models]; otherwise, <c>false</c>.
        /// </value>
        protected override bool AllowResettingViewModels { get { return false; } }

        #endregion

        public string ActiveLabel { get; private set; }
        #endregion
    }
}
