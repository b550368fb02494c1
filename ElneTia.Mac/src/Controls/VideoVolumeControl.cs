/*
 * Volume slider whose button draws a mute, low, medium or high speaker icon over the base
 * background, chosen from Percentage.
 */
using CoreGraphics;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class VideoVolumeControl : RideSliderControl
    {
		#region Overrides

		protected override void Draw(CGRect bounds, ControlState state)
		{
			base.Draw(bounds, state);
			// At 0 or below the icon is mute, up to 0.3 it is low, below 0.7 it is medium, and
			// from 0.7 it is high.
			if(Percentage <= 0)
			{
				Icons.DrawVolumeMute(Colors.GreyLight, new CGPoint(6f, 1f), 0.4f);
			}
			else if (Percentage <= 0.3f)
			{
				Icons.DrawVolumeLow(Colors.GreyLight, new CGPoint(6f, 1f), 0.4f);
			}
			else if (Percentage < 0.7f)
			{
				Icons.DrawVolumeMedium(Colors.GreyLight, new CGPoint(6f, 1f), 0.4f);
			}
			else
			{
				Icons.DrawVolumeHigh(Colors.GreyLight, new CGPoint(6f, 1f), 0.4f);
			}
		}

		protected override void OnPercentageChanged()
		{
			base.OnPercentageChanged();
			// Requests a redraw so the icon tracks the slider while it moves.
			NeedsDisplay = true;
		}

		#endregion
	}
}
