// Stand-in for AppKit.NSApplicationDelegate: the application's delegate, told of launching, activation
// and termination by NSApplication.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSApplicationDelegate", false)]
	public abstract partial class NSApplicationDelegate : NSObject
	{
		protected NSApplicationDelegate()
		{
		}

		public virtual void WillFinishLaunching(NSNotification notification)
		{
		}

		public virtual void DidFinishLaunching(NSNotification notification)
		{
		}

		public virtual void DidBecomeActive(NSNotification notification)
		{
		}

		public virtual void WillTerminate(NSNotification notification)
		{
		}

		public virtual bool ApplicationShouldTerminateAfterLastWindowClosed(NSApplication sender) => false;
	}
}
