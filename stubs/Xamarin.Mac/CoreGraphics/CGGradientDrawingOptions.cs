// Stand-in for CoreGraphics.CGGradientDrawingOptions: whether a gradient extends past its end points.
using System;

namespace CoreGraphics
{
	[Flags]
	public enum CGGradientDrawingOptions
	{
		None = 0,
		DrawsBeforeStartLocation = 1,
		DrawsAfterEndLocation = 2,
	}
}
