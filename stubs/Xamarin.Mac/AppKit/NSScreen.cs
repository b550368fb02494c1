// Stand-in for AppKit.NSScreen: the stand-in host has one screen, 1440 x 900 points, with a 24-point
// menu bar along its top edge.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSScreen", true)]
	public partial class NSScreen : NSObject
	{
		internal const int MenuBarHeight = 24;

		static readonly NSScreen main = new NSScreen(new CGRect(0, 0, 1440, 900));

		NSScreen(CGRect frame)
		{
			Frame = frame;
		}

		public static NSScreen MainScreen => main;

		public static NSScreen[] Screens => new[] { main };

		/// <summary>The screen's rectangle (bottom-left origin).</summary>
		public virtual CGRect Frame { get; }

		/// <summary>The frame without the menu bar.</summary>
		public virtual CGRect VisibleFrame => new CGRect(Frame.X, Frame.Y, Frame.Width, Frame.Height - MenuBarHeight);
	}
}
