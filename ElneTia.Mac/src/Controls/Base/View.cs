/*
 * Base NSView for the controls. Every constructor registers the instance with Memory.AddRef. It
 * owns a LifetimeManager for registered disposables, and both that manager and all subviews are
 * disposed when the view is disposed explicitly. The background color is kept in a field: it is
 * pushed to the backing layer when the view is layer-backed, and filled in DrawRect otherwise. The
 * coordinate system is flipped, so y grows downward. The generic subclass holds a view model and
 * calls OnViewModelChanged only when a different instance is assigned.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Foundation;
using ElneTia.Client;
using ElneTia.Client.Desktop;
using ElneTia.Interfaces;
using AppKit;
using Cirrious.FluentLayouts.Touch;
using CoreGraphics;


namespace ElneTia.Mac.Controls.Base
{
    /// <summary>
    /// Carries a list item together with its position in the list.
    /// </summary>
    public class ListEventArgs : EventArgs<object>
    {
        public ListEventArgs(object item, int index) : base(item)
        {
            Index = index;
        }

        public int Index { get; }
    }

    public class View : NSView, ILifetimeManager, INotifyPropertyChanged
    {
        private NSColor _backgroundColor;
        readonly LifetimeManager _lifetimeManager = new LifetimeManager();

        /// <summary>
        /// On Yosemite -1 is used in place of the AppKit constant.
        /// </summary>
        public static nfloat NoIntrinsicMetric { get; } = AppDelegate.IsYosemite ? -1 : NSView.NoIntrinsicMetric;

        public View()
        {
            Memory.AddRef(this);
            // Only this constructor sets this policy, so a layer-backed instance redraws its layer
            // when NeedsDisplay is set, as BackgroundColor's setter does.
            LayerContentsRedrawPolicy = NSViewLayerContentsRedrawPolicy.OnSetNeedsDisplay;
        }

        public View(IntPtr ptr) : base(ptr)
        {
            Memory.AddRef(this);
        }

        public View(NSCoder coder) : base(coder)
        {
            Memory.AddRef(this);
        }

        public View(CGRect rect) : base(rect)
        {
            Memory.AddRef(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Registered items are disposed first, then each subview, and the base class last.
                _lifetimeManager.Dispose();

                foreach (var subview in Subviews)
                {
                    subview.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        protected virtual void DrawBackground(CGRect dirtyRect)
        {
            // If we want a layer, the property will use that
            if (WantsLayer || BackgroundColor == null)
                return;

            var context = NSGraphicsContext.CurrentContext.GraphicsPort;
            context.SetFillColor(BackgroundColor.CGColor);
            // Only the dirty rectangle is filled, not the whole bounds.
            context.FillRect(dirtyRect);
        }

        [Obsolete("This property no longer has any effect. It's being left in for now, to reduce churn.")]
        public bool CapturesMouse { get; set; }

        public virtual NSColor BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                // Reference comparison, so assigning the same instance again skips the redraw.
                if (_backgroundColor == value)
                    return;
                
                _backgroundColor = value;
                if (WantsLayer)
                    Layer.BackgroundColor = value?.CGColor;

                NeedsDisplay = true;
            }
        }

        public override bool IsFlipped => true;

        public override bool WantsLayer
        {
            get
            {
                return base.WantsLayer;
            }
            set
            {
                if (base.WantsLayer == value)
                    return;

                // The assignment runs first and its new value is then tested. Turning the layer on
                // copies the current color onto it. Turning it off leaves the layer untouched, and
                // DrawBackground takes over painting.
                if (base.WantsLayer = value)
                {
                    Layer.BackgroundColor = BackgroundColor?.CGColor;
                }
            }
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            DrawBackground(dirtyRect);
            // The background is drawn first so that the base content lands on top of it.
            base.DrawRect(dirtyRect);
        }

        public void Deregister(IDisposable item, bool dispose = false)
        {
            _lifetimeManager.Deregister(item, dispose);
        }

        public void Register(params IDisposable[] items)
        {
            _lifetimeManager.Register(items);
        }

        /// <summary>
        /// Lets subclasses add fluent layouts without writing "this.".
        /// </summary>
        public void AddConstraints(params FluentLayout[] layouts)
        {
            FluentLayoutExtensions.AddConstraints(this, layouts);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public abstract class View<TViewModel> : View where TViewModel : BaseViewModel
    {
        TViewModel _viewModel;

        protected View()
        {
        }

        protected View(IntPtr ptr) : base(ptr)
        {
        }

        protected abstract void OnViewModelChanged();

        public TViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Reference comparison: only a different instance (including null) triggers
                // OnViewModelChanged.
                if (_viewModel == value)
                    return;
                _viewModel = value;
                OnViewModelChanged();
            }
        }
    }
}
