/*
 * Builds a new CGRect from an existing one by replacing, offsetting or rounding its position or
 * size. CGRect is a value type, so the receiver is never changed and every method returns a fresh
 * rectangle. The Set methods replace one or two components. The Add and Subtract methods combine
 * the current location or size with the given amounts, using Add and Subtract extensions on
 * CGPoint and CGSize.
 */
using System;
using CoreGraphics;

namespace ElneTia.Mac.PaintCode.Extensions
{
	public static class CGRectExtensions
	{
		public static CGRect SetX(this CGRect rect, nfloat x)
		{
			return new CGRect(x, rect.Y, rect.Width, rect.Height);
		}
		public static CGRect SetY(this CGRect rect, nfloat y)
		{
			return new CGRect(rect.X, y, rect.Width, rect.Height);
		}
		public static CGRect SetWidth(this CGRect rect, nfloat width)
		{
			return new CGRect(rect.X, rect.Y, width, rect.Height);
		}
		public static CGRect SetHeight(this CGRect rect, nfloat height)
		{
			return new CGRect(rect.X, rect.Y, rect.Width, height);
		}
		public static CGRect SetLocation(this CGRect rect, CGPoint location)
		{
			return new CGRect(location, rect.Size);
		}
		public static CGRect SetLocation(this CGRect rect, nfloat x, nfloat y)
		{
			return new CGRect(new CGPoint(x, y), rect.Size);
		}
		public static CGRect SetSize(this CGRect rect, CGSize size)
		{
			return new CGRect(rect.Location, size);
		}
		public static CGRect SetSize(this CGRect rect, nfloat width, nfloat height)
		{
			return new CGRect(rect.Location, new CGSize(width, height));
		}
		/// <summary>
		/// Moves the rectangle horizontally and keeps its size. For example, X 10 with x 5 gives X
		/// 15.
		/// </summary>
		public static CGRect AddX(this CGRect rect, nfloat x)
		{
			return new CGRect(rect.X + x, rect.Y, rect.Width, rect.Height);
		}
		public static CGRect AddY(this CGRect rect, nfloat y)
		{
			return new CGRect(rect.X, rect.Y + y, rect.Width, rect.Height);
		}
		/// <summary>
		/// No clamping is applied, so a negative amount larger than the width leaves a negative
		/// width.
		/// </summary>
		public static CGRect AddWidth(this CGRect rect, nfloat width)
		{
			return new CGRect(rect.X, rect.Y, rect.Width + width, rect.Height);
		}
		public static CGRect AddHeight(this CGRect rect, nfloat height)
		{
			return new CGRect(rect.X, rect.Y, rect.Width, rect.Height + height);
		}
		public static CGRect AddLocation(this CGRect rect, CGPoint location)
		{
			return new CGRect(rect.Location.Add(location), rect.Size);
		}
		public static CGRect AddLocation(this CGRect rect, nfloat x, nfloat y)
		{
			return new CGRect(rect.Location.Add(x, y), rect.Size);
		}
		public static CGRect SubtractLocation(this CGRect rect, CGPoint location)
		{
			return new CGRect(rect.Location.Subtract(location), rect.Size);
		}
		public static CGRect AddSize(this CGRect rect, CGSize size)
		{
			return new CGRect(rect.Location, rect.Size.Add(size));
		}
		public static CGRect AddSize(this CGRect rect, nfloat width, nfloat height)
		{
			return new CGRect(rect.Location, rect.Size.Add(width, height));
		}
		public static CGRect SubtractSize(this CGRect rect, CGSize size)
		{
			return new CGRect(rect.Location, rect.Size.Subtract(size));
		}
		/// <summary>
		/// Floors each of the four values on its own. For example, X 10.7 and Width 20.5 give X 10
		/// and Width 20, so the right edge moves from 31.2 to 30. Negative values round away from
		/// zero, so -0.5 becomes -1.
		/// </summary>
		public static CGRect PixelAlign(this CGRect rect)
		{
			return new CGRect((nfloat)Math.Floor(rect.X), (nfloat)Math.Floor(rect.Y), (nfloat)Math.Floor(rect.Width), (nfloat)Math.Floor(rect.Height));
		}
		/// <summary>
		/// Casts to nfloat and forwards to the overload below.
		/// </summary>
		public static CGRect Inset(this CGRect rect, float dxy)
		{
			return rect.Inset((nfloat)dxy, (nfloat)dxy);
		}
		/// <summary>
		/// Uses the same amount on both axes through CGRect.Inset. A positive dxy shrinks each
		/// side, so a 100-wide rectangle inset by 10 becomes 80 wide and moves 10 to the right.
		/// </summary>
		public static CGRect Inset(this CGRect rect, nfloat dxy)
		{
			return rect.Inset(dxy, dxy);
		}
	}
}
