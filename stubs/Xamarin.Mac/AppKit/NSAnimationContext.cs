// Stand-in for AppKit.NSAnimationContext: the stand-in does not animate, so a grouping applies its
// changes at once and then runs the completion handler.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSAnimationContext", true)]
	public partial class NSAnimationContext : NSObject
	{
		public virtual double Duration { get; set; } = 0.25;

		public static void RunAnimation(Action<NSAnimationContext> changes, Action completionHandler)
		{
			changes?.Invoke(new NSAnimationContext());
			completionHandler?.Invoke();
		}
	}
}
