using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace ElneTia.Mac.PaintCode.Extensions
{
	/// <summary>
	/// Gives NSBezierPath the iOS method names used by generated drawing code. Each one forwards to
	/// the AppKit call.
	/// </summary>
	public static class NSBezierPathExtensions
	{
		/// <summary>
		/// Adds a line to the rectangle.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="point">Point.</param>
		public static void AddLineTo(this NSBezierPath path, CGPoint point)
		{
			path.LineTo(point);
		}

		/// <summary>
		/// Adds a curve to a rectangle.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="endPoint">End point.</param>
		/// <param name="controlPoint1">Control point1.</param>
		/// <param name="controlPoint2">Control point2.</param>
		public static void AddCurveToPoint(this NSBezierPath path, CGPoint endPoint, CGPoint controlPoint1, CGPoint controlPoint2)
		{
			// The end point comes first, then both control points, matching AppKit's CurveTo.
			path.CurveTo(endPoint, controlPoint1, controlPoint2);
		}

		/// <summary>
		/// Appends the path with rounded rect.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="rect">Rect.</param>
		/// <param name="radius">Radius.</param>
		public static void AppendPathWithRoundedRect(this NSBezierPath path, CGRect rect, nfloat radius)
		{
			// The same radius is used for x and y, as with the single iOS corner radius.
			path.AppendPathWithRoundedRect(rect, radius, radius);
		}
	}
}
