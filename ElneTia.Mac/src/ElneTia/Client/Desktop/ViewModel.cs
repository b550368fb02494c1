/*
 * Wraps a LifetimeManager: Register and Deregister pass through to it, and Dispose(true) disposes
 * it, which is how registered subscriptions end together with the view model.
 */
using System;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// Base of the view models: reaches services through Accessor and disposes what is registered
    /// with it together with itself.
    /// </summary>
    public abstract class ViewModel : ReactiveObject, IDisposable, ILifetimeManager
    {
        readonly LifetimeManager _lifetimeManager = new LifetimeManager();

        /// <summary>
        /// Leaves Accessor null; Logger reads through Accessor on every access, so it needs the
        /// other constructor.
        /// </summary>
        protected ViewModel()
        {
        }

        protected ViewModel(IAccessor accessor)
        {
            Accessor = accessor;
        }

        public IAccessor Accessor { get; }

        public IFileLogger Logger => Accessor.Get<IFileLogger>();

        public void Register(params IDisposable[] items)
        {
            _lifetimeManager.Register(items);
        }

        /// <summary>
        /// With the default dispose of false, the item only stops being tracked and stays alive.
        /// </summary>
        public void Deregister(IDisposable item, bool dispose = false)
        {
            _lifetimeManager.Deregister(item, dispose);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                _lifetimeManager.Dispose();
        }
    }
}
