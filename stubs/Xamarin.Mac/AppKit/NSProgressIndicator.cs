// Stand-in for AppKit.NSProgressIndicator: a bar or spinner that is animating or not.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSProgressIndicator", true)]
	public partial class NSProgressIndicator : NSView
	{
		bool animating;

		public NSProgressIndicator()
		{
		}

		public virtual NSProgressIndicatorStyle Style { get; set; }

		public virtual void StartAnimation(NSObject sender)
		{
			animating = true;
			NeedsDisplay = true;
		}

		public virtual void StopAnimation(NSObject sender)
		{
			animating = false;
			NeedsDisplay = true;
		}
	}
}
