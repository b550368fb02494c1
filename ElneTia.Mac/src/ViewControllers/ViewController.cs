/*
 * Base for Mac view controllers. It creates its View lazily on first access, runs ViewDidLoad
 * whenever a view is assigned, and owns a LifetimeManager that holds registered disposables until
 * the controller is disposed. Lifecycle and child-controller methods are empty virtual hooks for
 * subclasses.
 */
using System;
using System.Runtime.CompilerServices;
using Foundation;
using ReactiveUI;
using ElneTia.Client;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewControllers
{
    public abstract class ViewController : IViewController, IDisposable, ILifetimeManager
    {
        private readonly LifetimeManager _lifetimeManager = new LifetimeManager();

        private bool _disposed;
        private View _view;

        protected ViewController()
        {
            Memory.AddRef(this);
        }

        ~ViewController()
        {
            Dispose(false);
        }

        public IViewController PresentingViewController { get; set; }

        public View View
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(GetType().Name);

                // The first read calls LoadView, whose assignment goes through the setter below
                // and so triggers ViewDidLoad before the view is returned.
                if (_view == null)
                    LoadView();
                return _view;
            }
            protected set
            {
                if (_disposed)
                    throw new ObjectDisposedException(GetType().Name);

                _view = value;
                // ViewDidLoad runs on every assignment, not only the first, so setting View again
                // re-runs a subclass's binding code.
                ViewDidLoad();
            }
        }

        protected virtual void LoadView()
        {
            View = new View();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so cleanup happens only when Dispose is called
            // explicitly.
            if (!disposing)
                return;

            // Registered bindings and subscriptions are disposed before the view is detached and
            // disposed. After this, any View access throws ObjectDisposedException.
            _lifetimeManager.Dispose();

            _view?.RemoveFromSuperview();
            _view?.Dispose();
            _view = null;

            _disposed = true;
        }

        protected virtual void ViewDidLoad()
        {
        }

        public virtual void DidAppear()
        {
        }

        public virtual void DidDisappear()
        {
        }

        public virtual void WillAppear()
        {
        }

        public virtual void WillDisappear()
        {
        }

        public virtual void AddChildViewController(IViewController child)
        {
        }

        public virtual void RemoveChildViewController(IViewController child)
        {
        }

        public void Deregister(IDisposable item, bool dispose = false)
        {
            _lifetimeManager.Deregister(item, dispose);
        }

        public void Register(params IDisposable[] items)
        {
            _lifetimeManager.Register(items);
        }
    }
}
