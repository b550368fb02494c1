// Stand-in for AppKit.NSViewController: owns a view, made by LoadView on first use, and a represented
// object.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSViewController", true)]
	public partial class NSViewController : NSResponder
	{
		NSView view;

		public NSViewController()
		{
		}

		protected internal NSViewController(IntPtr handle) : base(handle)
		{
		}

		public virtual NSView View
		{
			get
			{
				if (view == null)
				{
					LoadView();
					if (view == null)
						view = new NSView();
				}
				return view;
			}
			set => view = value;
		}

		public virtual NSObject RepresentedObject { get; set; }

		public virtual void LoadView()
		{
		}
	}
}
