using System.Collections.Generic;
using System.Linq;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Services;
using ElneTia.Interfaces;
using ElneTia.Interfaces.ImplementationUtil;
using ElneTia.Mac.Controls.Common;
using ReactiveUI;
using ReactiveUI.AppKit;
using Splat;
using TinyIoC;
using Xunit;

namespace ElneTia.Mac.Tests.Regions
{
    /// <summary>
    /// The presentation part of the program's container, registered as TinyIoCConfig registers it. The
    /// views reach it through AppDelegate.Accessor, so it is the shared container, renewed per test;
    /// the region tests therefore run one at a time.
    /// </summary>
    [CollectionDefinition(nameof(RegionHost), DisableParallelization = true)]
    public sealed class RegionHost
    {
        static RegionHost()
        {
            Locator.CurrentMutable.Register(() => new NSControlCommandBinder(), typeof(ICreatesCommandBinding));
        }

        public RegionHost()
        {
            // The test's thread plays the program's main thread, as NSApplication.Init makes it at the start.
            NSApplication.Init();
            IoC.Register<IAccessor, Accessor>(new Accessor(IoC));
            IoC.Register<IFileLogger, FileLogger>().AsSingleton();
            IoC.Register<PresentationEngine>().AsSingleton();
            IoC.Register<IPresentationEngine>((c, p) => c.Resolve<PresentationEngine>());
            IoC.Register<IRegionRegistry>((c, p) => c.Resolve<PresentationEngine>());
            IoC.Register<IRegionContainerManager, RegionContainerManager>().AsSingleton();
            IoC.Register<IDisableHoverManager, DisableHoverManager>().AsSingleton();
        }

        public TinyIoCContainer IoC => TinyIoCContainer.Current;

        public IPresentationEngine Engine => IoC.Resolve<IPresentationEngine>();

        public IRegionRegistry Registry => IoC.Resolve<IRegionRegistry>();

        public T Get<T>() => IoC.Resolve<T>();

        /// <summary>
        /// The views of the given type below root, depth first.
        /// </summary>
        public static IEnumerable<T> Find<T>(NSView root) where T : NSView =>
            root.Subviews.SelectMany(v => new[] { v }.Concat(Find<NSView>(v))).OfType<T>();
    }
}
