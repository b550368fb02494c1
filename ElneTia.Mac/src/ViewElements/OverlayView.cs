/*
 * Covers part of a window as a layer-backed view that swallows mouse drags, mouse-ups and
 * scroll-wheel events, and reports clicks outside its subviews through Clicked. With autoHide on,
 * such a click also hides the view. Setting Hidden sends it to the back or brings it to the front,
 * re-runs the hover manager on the window's content view, and publishes the new value on
 * HiddenChanged. Moving into a superview registers it with the hover manager, and removal
 * unregisters it.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class OverlayView : View
    {
        private bool _autoHide;
        private readonly Subject<Unit> _clicked = new Subject<Unit>();
        private readonly Subject<bool> _hiddenChanged = new Subject<bool>(); 

        public OverlayView (bool autoHide = true)
        {
            _autoHide = autoHide;
            
            CapturesMouse = true;
            WantsLayer = true;
        }
        
        /// <summary>
        /// Native-handle constructor: _autoHide keeps its default of false here, so clicks never
        /// hide a view built this way.
        /// </summary>
        public OverlayView(IntPtr ptr) : base(ptr)
        {
        }
        
        public IObservable<Unit> Clicked { get { return _clicked; } }
        
        public IObservable<bool> HiddenChanged { get { return _hiddenChanged; } }
        
        /// <summary>
        /// Resolved through the accessor on every access rather than cached.
        /// </summary>
        private IDisableHoverManager DisableHoverManager { get { return AppDelegate.Accessor.Get<IDisableHoverManager>(); } }

        public override bool Hidden
        {
            get
            {
                return base.Hidden;
            }
            set
            {
                // Unchanged values return early, so HiddenChanged fires only on a real change and
                // the view is not reordered again.
                if (base.Hidden == value)
                {
                    return;
                }
                
                // This assigns base.Hidden and then tests the new value: a hidden view goes to the
                // back, and a shown view comes to the front.
                if (base.Hidden = value)
                {
                    this.SendToBack();
                }
                else
                {
                    this.BringToFront();
                }

                // The hover manager is only re-run while the view is in a window.
                var contentView = Window?.ContentView;
                if (contentView != null) DisableHoverManager.Execute(contentView);
                
                // Raised last, so subscribers see the final z-order and hover state.
                _hiddenChanged.OnNext(value);
            }
        }

        public override void MouseDown(NSEvent theEvent)
        {
            // Clicks on a child's frame are ignored: there is no auto-hide and no Clicked event.
            if (IsInSubview(theEvent))
            {
                return;
            }
            
            if (_autoHide)
            {
                Hidden = true;
            }
            
            _clicked.OnNext(Unit.Default);
        }
        
        private bool IsInSubview(NSEvent theEvent)
        {
            // A null view converts from window coordinates into this view's coordinates, where its
            // direct subviews' frames live; nested views are only covered by their parent's frame.
            CGPoint localPoint = ConvertPointFromView(theEvent.LocationInWindow, null);
            return Subviews.Any(x => x.Frame.Contains(localPoint));
        }

        /// <summary>
        /// These empty overrides do not call base, so the events stop here and are not passed to
        /// the responder chain.
        /// </summary>
        public override void MouseDragged(NSEvent theEvent)
        {
        }

        public override void MouseUp(NSEvent theEvent)
        {
        }

        public override void ScrollWheel(NSEvent theEvent)
        {
        }

        public override void RemoveFromSuperview()
        {
            base.RemoveFromSuperview();
            DisableHoverManager.RemoveOverlay(this);
        }

        public override void ViewDidMoveToSuperview()
        {
            base.ViewDidMoveToSuperview();
            DisableHoverManager.AddOverlay(this);
        }
    }
}
