/*
 * Builds a painted footer strip holding one dark outlined button, which two constraints added at
 * construction keep centered in the strip.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
	/// <summary>
	/// Painted strip that CustomWorkoutsView pins below the workout list.
	/// </summary>
	public sealed class CustomWorkoutsFooterView : PaintedView
	{
		public NSButton WorkoutCreatorButton { get; } = new OutlinedButton {
			Style = OutlineButtonStyle.Dark,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public CustomWorkoutsFooterView()
		{
			AddSubview(WorkoutCreatorButton);

			// Only the button's center is pinned here, so its size comes from the button itself.
			this.AddConstraints(
				WorkoutCreatorButton.WithSameCenterX(this),
				WorkoutCreatorButton.WithSameCenterY(this));
		}
	}
}
