using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.Controls.Base
{
    /// <summary>
    /// Draws itself through a paint delegate that gets the view's bounds, over an optional
    /// background fill.
    /// </summary>
    public class PaintedView : View
    {
        readonly CGSize? _size;
        Action<CGRect> _paint;

        public PaintedView(Action<CGRect> paint, CGSize? size = null)
        {
            _size = size;
            SetPainter(paint);
        }

        public PaintedView()
        {
        }

        /// <summary>
        /// This constructor sets no painter, so DrawRect only fills the background.
        /// </summary>
        public PaintedView(IntPtr handle) : base(handle)
        {
        }

        public override bool Hidden
        {
            get { return base.Hidden; }
            set
            {
                base.Hidden = value;
                // Redraws on every visibility change so the painter runs again once the view is
                // shown.
                NeedsDisplay = true;
            }
        }

        public override CGSize IntrinsicContentSize => _size ?? base.IntrinsicContentSize;

        public override void DrawRect(CGRect dirtyRect)
        {
            var context = NSGraphicsContext.CurrentContext.GraphicsPort;

            // bgcolor's null by default, do explicit nil check to avoid color conversion
            if (BackgroundColor != null)
            {
                context.SetFillColor(BackgroundColor.CGColor);
                context.FillRect(Bounds);
            }

            // UIGraphics.Context points at this view's context only while the painter runs, so
            // drawing helpers target this view. It is cleared afterwards.
            UIGraphics.Context = context;
            _paint?.Invoke(Bounds);
            DrawIcon(Bounds);
            UIGraphics.Context = null;
        }

        protected Action<CGRect> Painter { set { SetPainter(value); } }

        /// <summary>
        /// Drawn over the painter's output; draws nothing unless a subclass adds an icon.
        /// </summary>
        protected virtual void DrawIcon(CGRect dirtyRect)
        {
        }
        
        protected void SetPainter(Action<CGRect> paint)
        {
            if (paint == null)
                throw new ArgumentNullException("paint");
            // don't retain ourselves if the caller set us as a delegate; a lambda's own closure
            // object is held by nothing else, so it is kept too
            if (ReferenceEquals(paint.Target, null) || ReferenceEquals(paint.Target, this) || paint.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                _paint = paint;
            }
            else
            {
                // if the delegate isn't ourselves, weak-ref the delegate target
                // (which should retain us for as long as necessary)
                var actionTarget = new WeakReference(paint.Target);
                var method = paint.GetMethodInfo();

                // Once the target has been collected, the view draws nothing. The method is
                // invoked through reflection on every draw.
                _paint = r =>
                {
                    object target;
                    if ((target = actionTarget.Target) != null)
                        method?.Invoke(target, new object[] { r });
                };
            }

            // Queues a redraw so the new painter takes effect.
            SetNeedsDisplayInRect(Bounds);
        }
    }
}
