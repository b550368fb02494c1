/*
 * NSBezierPath subclass with UIKit-style factories for rectangle, oval and rounded-rectangle
 * paths; each factory appends one shape to a new empty path.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace ElneTia.Mac.PaintCode.Base
{
	public class UIBezierPath : NSBezierPath
	{
		public static UIBezierPath FromRect(CGRect rect)
		{
			var path = new UIBezierPath();
			path.AppendPathWithRect(rect);

			return path;
		}

		public static UIBezierPath FromOval(CGRect rect)
		{
			var path = new UIBezierPath();
			path.AppendPathWithOvalInRect(rect);

			return path;
		}

		public static UIBezierPath FromRoundedRect(CGRect rect, nfloat cornerRadius)
		{
			var path = new UIBezierPath();
			// Passing the same radius for x and y gives circular corners.
			path.AppendPathWithRoundedRect(rect, cornerRadius, cornerRadius);

			return path;
		}

		public UIBezierPath() { }
		public UIBezierPath(IntPtr handle) : base(handle) { }

		public bool UsesEvenOddFillRule { get; set ; }
	}
}
