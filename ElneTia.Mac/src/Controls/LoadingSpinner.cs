/*
 * Wraps an AppleProgressIndicator in a view that centers it at a fixed size and reports that size
 * as its own intrinsic size. The indicator's colour defaults to white. Its animation runs while
 * the view is in a window and stops when it leaves, except when AppDelegate.IsYosemite is true.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.Controls
{
    public class LoadingSpinner : View
    {
        private readonly CGSize _size;

        private readonly AppleProgressIndicator _spinner = new AppleProgressIndicator
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public LoadingSpinner(CGSize size, NSColor color = null)
        {
            _size = size;

            // A null colour falls back to white.
            _spinner.SetColor((color ?? Colors.White).CGColor);

            AddSubview(_spinner);

            this.AddConstraints(
                _spinner.WithSameCenterX(this),
                _spinner.WithSameCenterY(this),
                _spinner.Width().EqualTo((float)size.Width),
                _spinner.Height().EqualTo((float)size.Height));
        }

        public override CGSize IntrinsicContentSize
        {
            get { return _size; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _spinner.Dispose();

            base.Dispose(disposing);
        }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();
            // When this flag is true, animation is neither started nor stopped here.
            if (AppDelegate.IsYosemite)
                return;

            // A non-null Window means the view was just added to a window; null means it was
            // removed.
            if (Window != null)
                _spinner.StartAnimation(this);
            else
                _spinner.StopAnimation(this);
        }
    }
}
