/*
 * UIKit-style NSColor helpers in the device RGB space; byte values are divided by 255, so 255 maps
 * to 1.0 and 128 to about 0.5.
 */
using System;
using AppKit;

namespace ElneTia.Mac.PaintCode.Base
{
	public static class UIColor
	{
		public static NSColor FromRGBA(nfloat r, nfloat g, nfloat b, float a = 1)
		{
			return NSColor.FromDeviceRgba(r, g, b, a);
		}

		public static NSColor FromByteRGBA(byte r, byte g, byte b, byte a = 255)
		{
			return NSColor.FromDeviceRgba(r / 255f, g / 255f, b / 255f, a / 255f);
		}

		public static NSColor ColorWithAlpha(this NSColor color, nfloat alpha)
		{
			return color.ColorWithAlphaComponent(alpha);
		}
	}
}
