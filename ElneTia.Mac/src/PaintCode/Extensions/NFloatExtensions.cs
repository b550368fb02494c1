using System;
using CoreGraphics;
using ElneTia.Extensions;
using System.Drawing;

namespace ElneTia.Mac.PaintCode.Extensions
{
	/// <summary>
	/// NFloat extensions since PaintCode uses them
	/// </summary>
	public static class NFloatExtensions
	{
		/// <summary>
		/// Almosts the specified x and y with a precision.
		/// </summary>
		/// <returns>The almost.</returns>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="precision">Precision.</param>
		public static bool Almost(this nfloat x, nfloat y, float precision = .001f)
		{
			// Both values are narrowed to float before comparing, so where nfloat is 64-bit,
			// digits beyond float precision are dropped.
			return ((float)x).Almost((float)y, precision);
		}
	}

	/// <summary>
	/// PointF extensions. 
	/// </summary>
	public static class CGPointExtensions
	{
		/// <summary>
		/// Sets the x of the CGPoint.
		/// </summary>
		/// <returns>The x.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="x">The x coordinate.</param>
		public static CGPoint SetX(this CGPoint lhs, nfloat x)
		{
			// CGPoint is a value type. These helpers return a new point and leave lhs unchanged,
			// so callers must use the result.
			return new CGPoint(x, lhs.Y);
		}

		/// <summary>
		/// Sets the y of the CGPoint.
		/// </summary>
		/// <returns>The y.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="y">The y coordinate.</param>
		public static CGPoint SetY(this CGPoint lhs, nfloat y)
		{
			return new CGPoint(lhs.X, y);
		}

		/// <summary>
		/// Adds the specified lhs and rhs PointFs.
		/// </summary>
		/// <returns>The new CGPoint.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="rhs">Rhs.</param>
		public static CGPoint Add(this CGPoint lhs, CGPoint rhs)
		{
			// Adds component by component: (1, 2) + (3, 4) = (4, 6).
			return new CGPoint(lhs.X + rhs.X, lhs.Y + rhs.Y);
		}

		/// <summary>
		/// Adds the specified values to the lhs PointF.
		/// </summary>
		/// <returns>The new CGPoint.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public static CGPoint Add(this CGPoint lhs, nfloat x, nfloat y)
		{
			return new CGPoint(lhs.X + x, lhs.Y + y);
		}

		/// <summary>
		/// Subtracts the specified lhs and rhs PointFs.
		/// </summary>
		/// <returns>The new CGPoint.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="rhs">Rhs.</param>
		public static CGPoint Subtract(this CGPoint lhs, CGPoint rhs)
		{
			// No clamping: (1, 5) - (3, 2) = (-2, 3).
			return new CGPoint(lhs.X - rhs.X, lhs.Y - rhs.Y);
		}

		/// <summary>
		/// Adds the specified x to the x of the lhs PointF.
		/// </summary>
		/// <returns>The new CGPoint.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="x">The x coordinate.</param>
		public static CGPoint AddX(this CGPoint lhs, nfloat x)
		{
			return new CGPoint(lhs.X + x, lhs.Y);
		}

		/// <summary>
		/// Adds the specified y to the y of the lhs PointF.
		/// </summary>
		/// <returns>The new CGPoint.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="y">The y coordinate.</param>
		public static CGPoint AddY(this CGPoint lhs, nfloat y)
		{
			return new CGPoint(lhs.X, lhs.Y + y);
		}

		/// <summary>
		/// Aligns the point to whole pixels.
		/// </summary>
		/// <returns>The align.</returns>
		/// <param name="point">Point.</param>
		public static CGPoint PixelAlign(this CGPoint point)
		{
			// Floors rather than rounds. (2.7, -1.2) becomes (2, -2), because negative values move
			// away from zero.
			return new CGPoint(Math.Floor(point.X), Math.Floor(point.Y));
		}
	}

	/// <summary>
	/// SizeF extensions since PaintCode uses SizeF
	/// </summary>
	public static class CGSizeExtensions
	{
		/// <summary>
		/// Adjust the size with the proposed width and adjust arguments.
		/// </summary>
		/// <returns>Adjusted SizeF.</returns>
		/// <param name="size">Size.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static CGSize Adjust(this CGSize size, nfloat width, nfloat height)
		{
			// Adds to the size rather than replacing it. (100, 50) adjusted by (10, -5) gives
			// (110, 45), the same as Add.
			return new CGSize(size.Width + width, size.Height + height);
		}

		/// <summary>
		/// Sets the width of the CGSize.
		/// </summary>
		/// <returns>The width.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="width">Width.</param>
		public static CGSize SetWidth(this CGSize lhs, nfloat width)
		{
			// Returns a new size; lhs is unchanged.
			return new CGSize(width, lhs.Height);
		}

		/// <summary>
		/// Sets the height of the CGSize.
		/// </summary>
		/// <returns>The height.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="height">Height.</param>
		public static CGSize SetHeight(this CGSize lhs, nfloat height)
		{
			return new CGSize(lhs.Width, height);
		}

		/// <summary>
		/// Adds the rhs to the lhs CGSize.
		/// </summary>
		/// <returns>The new CGSize.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="rhs">Rhs.</param>
		public static CGSize Add(this CGSize lhs, CGSize rhs)
		{
			return new CGSize(lhs.Width + rhs.Width, lhs.Height + rhs.Height);
		}

		/// <summary>
		/// Adds the specified values to the lhs CGSize.
		/// </summary>
		/// <returns>The new CGSize.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static CGSize Add(this CGSize lhs, nfloat width, nfloat height)
		{
			return new CGSize(lhs.Width + width, lhs.Height + height);
		}

		/// <summary>
		/// Subsracts the rhs from the lhs CGSize.
		/// </summary>
		/// <returns>The new CGSize.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="rhs">Rhs.</param>
		public static CGSize Subtract(this CGSize lhs, CGSize rhs)
		{
			// Components can go negative: (10, 10) - (20, 5) = (-10, 5).
			return new CGSize(lhs.Width - rhs.Width, lhs.Height - rhs.Height);
		}

		/// <summary>
		/// Adds the width.
		/// </summary>
		/// <returns>The width.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="width">Width.</param>
		public static CGSize AddWidth(this CGSize lhs, nfloat width)
		{
			return new CGSize(lhs.Width + width, lhs.Height);
		}

		/// <summary>
		/// Adds the height.
		/// </summary>
		/// <returns>The height.</returns>
		/// <param name="lhs">Lhs.</param>
		/// <param name="height">Height.</param>
		public static CGSize AddHeight(this CGSize lhs, nfloat height)
		{
			return new CGSize(lhs.Width, lhs.Height + height);
		}

		/// <summary>
		/// Aligns the size to whole pixels. Same code as CGPointExtensions.PixelAlign.
		/// </summary>
		/// <returns>The align.</returns>
		/// <param name="size">Size.</param>
		public static CGSize PixelAlign(this CGSize size)
		{
			// Floors each side, so a size never grows. 10.9 x 3.1 becomes 10 x 3.
			return new CGSize(Math.Floor(size.Width), Math.Floor(size.Height));
		}
	}
}
