// Stand-in for AppKit.NSEvent: a mouse, key or scroll event as the host's loop builds it.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSEvent", true)]
	public partial class NSEvent : NSObject
	{
		public NSEvent()
		{
		}

		public virtual NSEventType Type { get; internal set; }

		/// <summary>Where the event happened, in window coordinates (bottom-left origin).</summary>
		public virtual CGPoint LocationInWindow { get; internal set; }

		public virtual nint ClickCount { get; internal set; } = 1;

		public virtual ushort KeyCode { get; internal set; }

		public virtual nfloat DeltaX { get; internal set; }

		public virtual nfloat DeltaY { get; internal set; }

		/// <summary>The view the host's "click" aims at; NSWindow.SendEvent gives a mouse down to it instead of hit testing.</summary>
		internal NSView TargetView { get; set; }
	}
}
