/*
 * Rounds both dimensions of a size up to the next whole number.
 */
using System;
using CoreGraphics;

namespace ElneTia.Mac.Extensions
{
	public static class CGSizeExtensions
	{
		public static CGSize Ceiling(this CGSize size)
		{
			return new CGSize(Math.Ceiling(size.Width), Math.Ceiling(size.Height));
		}
	}
}
