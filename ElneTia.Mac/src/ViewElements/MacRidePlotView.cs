/*
 * Plot view carrying a 30 by 30 rewind button that starts hidden and can be moved horizontally
 * along the plot.
 */
using AppKit;
using CoreGraphics;
using JetBrains.Annotations;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.ViewElements
{
	public class MacRidePlotView : MacPlotView
	{
		public NSButton RewindButton { get; } = new RewindButton {
			Frame = new CGRect(0, 10, 30, 30),
			Hidden = true,
		};

		public MacRidePlotView()
		{
			AddSubview(RewindButton);
		}
		
		public void SetRewindPosition(double position)
		{
			// Subtracting 15, half the button's width, centres the button on the given position.
			RewindButton.Frame = new CGRect(position - 15, 10, 30, 30);
		}
	}
	
}
