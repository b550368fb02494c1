// Stand-in for AppKit's NSBezierPath: keeps its elements so Bounds can be computed; Fill, Stroke and
// AddClip paint and clip nothing.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSBezierPath : NSObject
	{
		// Each element: the kind and its points (one for move/line, end + two controls for curves).
		readonly List<(char Kind, CGPoint[] Points)> elements = new List<(char, CGPoint[])>();

		public NSBezierPath()
		{
		}

		protected internal NSBezierPath(IntPtr handle) : base(handle)
		{
		}

		public nfloat LineWidth { get; set; } = 1;

		public nfloat MiterLimit { get; set; } = 10;

		public static NSBezierPath FromRect(CGRect rect)
		{
			var path = new NSBezierPath();
			path.AppendPathWithRect(rect);
			return path;
		}

		public static NSBezierPath FromRoundedRect(CGRect rect, nfloat xRadius, nfloat yRadius)
		{
			var path = new NSBezierPath();
			path.AppendPathWithRoundedRect(rect, xRadius, yRadius);
			return path;
		}

		public void MoveTo(CGPoint point)
		{
			elements.Add(('M', new[] { point }));
		}

		public void LineTo(CGPoint point)
		{
			elements.Add(('L', new[] { point }));
		}

		public void CurveTo(CGPoint endPoint, CGPoint controlPoint1, CGPoint controlPoint2)
		{
			elements.Add(('C', new[] { endPoint, controlPoint1, controlPoint2 }));
		}

		public void ClosePath()
		{
			elements.Add(('Z', new CGPoint[0]));
		}

		public void AppendPathWithRect(CGRect rect)
		{
			MoveTo(new CGPoint(rect.GetMinX(), rect.GetMinY()));
			LineTo(new CGPoint(rect.GetMaxX(), rect.GetMinY()));
			LineTo(new CGPoint(rect.GetMaxX(), rect.GetMaxY()));
			LineTo(new CGPoint(rect.GetMinX(), rect.GetMaxY()));
			ClosePath();
		}

		public void AppendPathWithOvalInRect(CGRect rect)
		{
			AppendPathWithRoundedRect(rect, rect.Width / 2, rect.Height / 2);
		}

		/// <summary>Corners are quarter ellipses drawn as cubic curves (control distance 0.5523 of the radius).</summary>
		public void AppendPathWithRoundedRect(CGRect rect, nfloat xRadius, nfloat yRadius)
		{
			double rx = Math.Min(Math.Max(xRadius, 0), rect.Width / 2);
			double ry = Math.Min(Math.Max(yRadius, 0), rect.Height / 2);
			double kx = rx * 0.5523, ky = ry * 0.5523;
			double minX = rect.GetMinX(), minY = rect.GetMinY(), maxX = rect.GetMaxX(), maxY = rect.GetMaxY();

			MoveTo(new CGPoint(minX + rx, minY));
			LineTo(new CGPoint(maxX - rx, minY));
			CurveTo(new CGPoint(maxX, minY + ry), new CGPoint(maxX - rx + kx, minY), new CGPoint(maxX, minY + ry - ky));
			LineTo(new CGPoint(maxX, maxY - ry));
			CurveTo(new CGPoint(maxX - rx, maxY), new CGPoint(maxX, maxY - ry + ky), new CGPoint(maxX - rx + kx, maxY));
			LineTo(new CGPoint(minX + rx, maxY));
			CurveTo(new CGPoint(minX, maxY - ry), new CGPoint(minX + rx - kx, maxY), new CGPoint(minX, maxY - ry + ky));
			LineTo(new CGPoint(minX, minY + ry));
			CurveTo(new CGPoint(minX + rx, minY), new CGPoint(minX, minY + ry - ky), new CGPoint(minX + rx - kx, minY));
			ClosePath();
		}

		/// <summary>The smallest rectangle holding every point on the path (curves are sampled).</summary>
		public CGRect Bounds
		{
			get
			{
				if (elements.Count == 0)
					return CGRect.Empty;
				double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
				void Add(double x, double y)
				{
					minX = Math.Min(minX, x);
					minY = Math.Min(minY, y);
					maxX = Math.Max(maxX, x);
					maxY = Math.Max(maxY, y);
				}
				var from = new CGPoint(0, 0);
				var start = from;
				foreach (var (kind, points) in elements)
				{
					switch (kind)
					{
						case 'M':
							from = start = points[0];
							Add(from.X, from.Y);
							break;
						case 'L':
							from = points[0];
							Add(from.X, from.Y);
							break;
						case 'C':
							// Curves are sampled at 32 points, so a curve's extreme can fall
							// slightly inside AppKit's exact bounds.
							for (int i = 1; i <= 32; i++)
							{
								double t = i / 32.0, u = 1 - t;
								double a = u * u * u, b = 3 * u * u * t, c = 3 * u * t * t, d = t * t * t;
								Add(a * from.X + b * points[1].X + c * points[2].X + d * points[0].X,
									a * from.Y + b * points[1].Y + c * points[2].Y + d * points[0].Y);
							}
							from = points[0];
							break;
						case 'Z':
							from = start;
							break;
					}
				}
				return new CGRect(minX, minY, maxX - minX, maxY - minY);
			}
		}

		// Painting and clipping do nothing in the stand-in.
		public void Fill()
		{
		}

		public void Stroke()
		{
		}

		public void AddClip()
		{
		}
	}
}
