using System;
using AppKit;
using CoreGraphics;

namespace ElneTia.Mac.PaintCode.Extensions
{
	/// <summary>
	/// Extensions to the NSColor class. Equivalent to a category in ObjC
	/// </summary>
	public static class NSColorExtensions
	{
		/// <summary>
		/// Equivalent to the method on iOS
		/// </summary>
		/// <param name="color">Color.</param>
		/// <param name="h">The hue reference.</param>
		/// <param name="s">The saturation reference.</param>
		/// <param name="b">The brightness reference.</param>
		/// <param name="a">The alpha reference.</param>
		public static void GetHSBA(this NSColor color, out nfloat h, out nfloat s, out nfloat b, out nfloat a)
		{
			color.GetHsba(out h, out s, out b, out a);
		}

		/// <summary>
		/// Returns the color with the given alpha.
		/// </summary>
		/// <returns>The color with the alpha.</returns>
		/// <param name="color">Color.</param>
		/// <param name="alpha">Alpha.</param>
		public static NSColor ColorWithAlpha(this NSColor color, float alpha)
		{
			nfloat r, g, b, a;
			var rgbColor = color.UsingColorSpace(NSColorSpace.DeviceRGBColorSpace);
			if (rgbColor == null)
				return color.ColorWithAlphaComponent(alpha);
			// The original alpha is read and then replaced.
			rgbColor.GetRgba(out r, out g, out b, out a);

			// The result is in device RGB when the colour can be converted. Colour 0.2, 0.4, 0.6 with alpha 0.5 gives 0.2,
			// 0.4, 0.6, 0.5.
			return NSColor.FromDeviceRgba(r, g, b, alpha);
		}
	}
}
