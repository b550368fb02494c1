// Stand-in for AppKit's NSShadow: keeps its colour, offset and blur radius.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSShadow : NSObject
	{
		public NSColor ShadowColor { get; set; }

		public CGSize ShadowOffset { get; set; }

		public nfloat ShadowBlurRadius { get; set; }

		/// <summary>Makes this the shadow of later drawing; the stand-in draws nothing.</summary>
		public void Set()
		{
		}
	}
}
