/*
 * Draws a volume glyph inside a fixed 22 by 19 area, optionally over a horizontal band in
 * SpacerColor. Volume selects the low, medium or high icon.
 */
using System.Diagnostics.CodeAnalysis;
using AppKit;
using CoreGraphics;
using JetBrains.Annotations;
using ElneTia.Client;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewElements
{
	public class VolumeIcon : PaintedView
	{
		public NSColor SpacerColor { get; set; }
		public VolumeIconVolume Volume { get; set; }

		public override CGSize IntrinsicContentSize { get => new CGSize(22f, 19f); }
		void Draw(CGRect bounds)
		{
			if (SpacerColor != null)
			{
				// The band spans the full width, 5 points high and starting 7 points below the
				// top.
				Shapes.DrawRectangle(new CGRect(bounds.Left, bounds.Top + 7, bounds.Width, 5), SpacerColor, null);
			}

			var volumeIconRect = new CGRect(4, 2, 14, 15);
			// At most one icon is drawn. Any other Volume value leaves only the band, if there is
			// one.
			if (Volume == VolumeIconVolume.Low)
				Icons.DrawLowVolumeIcon(volumeIconRect);
			if (Volume == VolumeIconVolume.Medium)
				Icons.DrawMidVolumeIcon(volumeIconRect);
			if (Volume == VolumeIconVolume.High)
				Icons.DrawHighVolumeIcon(volumeIconRect);
		}
	}
}
