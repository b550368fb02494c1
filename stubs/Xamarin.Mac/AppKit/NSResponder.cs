// Stand-in for AppKit.NSResponder: the event-handling base of views, windows and the application.
// Events a responder does not handle go on to its next responder, as in AppKit.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSResponder", true)]
	public partial class NSResponder : NSObject
	{
		public NSResponder()
		{
		}

		public NSResponder(NSCoder coder) : base(coder)
		{
		}

		protected internal NSResponder(IntPtr handle) : base(handle)
		{
		}

		public virtual NSResponder NextResponder { get; set; }

		public virtual bool AcceptsFirstResponder() => false;

		public virtual bool BecomeFirstResponder() => true;

		public virtual bool ResignFirstResponder() => true;

		public virtual void MouseDown(NSEvent theEvent) => NextResponder?.MouseDown(theEvent);

		public virtual void MouseUp(NSEvent theEvent) => NextResponder?.MouseUp(theEvent);

		public virtual void MouseDragged(NSEvent theEvent) => NextResponder?.MouseDragged(theEvent);

		public virtual void MouseMoved(NSEvent theEvent) => NextResponder?.MouseMoved(theEvent);

		public virtual void MouseEntered(NSEvent theEvent) => NextResponder?.MouseEntered(theEvent);

		public virtual void MouseExited(NSEvent theEvent) => NextResponder?.MouseExited(theEvent);

		public virtual void ScrollWheel(NSEvent theEvent) => NextResponder?.ScrollWheel(theEvent);

		/// <summary>
		/// With no next responder the key press is dropped silently in this stub, whereas AppKit
		/// ends at noResponderFor:, which beeps.
		/// </summary>
		public virtual void KeyDown(NSEvent theEvent) => NextResponder?.KeyDown(theEvent);

		public virtual void KeyUp(NSEvent theEvent) => NextResponder?.KeyUp(theEvent);
	}
}
