/*
 * Builds the placeholder shown when there are no custom workouts: a painted icon, a bold heading
 * and a wrapping explanatory sentence, stacked vertically on a charcoal background. The stack is
 * centered in the view and held at a fixed 440-point width, so the text wraps to that width.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
	public sealed class CustomWorkoutsEmptyView : View
	{
		public CustomWorkoutsEmptyView()
		{
			BackgroundColor = Colors.Charcoal;

			var ctaCustomWorkout = new PaintedView(r => Icons.DrawCustomWorkout(r, null, true), new CGSize(110f, 110.0f)) { TranslatesAutoresizingMaskIntoConstraints = false };

			var emptyWorkoutsHeaderTextView = new TextBlock {
				Alignment = NSTextAlignment.Center,
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 26,
				StringValue = "No Custom Workouts",
				TextColor = Colors.GreyLighter,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			var emptyWorkoutsContentTextView = new TextBlock {
				Alignment = NSTextAlignment.Center,
				StringValue = "Use the Workout Creator to create your own custom workouts from scratch or customize an existing workout.",
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// A low horizontal compression resistance lets the long sentence shrink below its
			// one-line width to fit the 440-point stack, so it wraps instead of widening the
			// stack.
			emptyWorkoutsContentTextView.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
			// On Yosemite the label also gets a preferred wrap width equal to the stack's 440
			// points, so its height is measured for the wrapped lines.
			if (AppDelegate.IsYosemite)
				emptyWorkoutsContentTextView.PreferredMaxLayoutWidth = 440;

			// The stack holds the icon, heading and body in the order they are added below.
			var contentStackView = new VerticalStackView(10, true, default(NSEdgeInsets)) { TranslatesAutoresizingMaskIntoConstraints = false };
			contentStackView.AddSubviews(ctaCustomWorkout, emptyWorkoutsHeaderTextView, emptyWorkoutsContentTextView);

			// The stack is the only direct subview, so every element is positioned through the
			// stack's centering and width constraints.
			AddSubview(contentStackView);

			// Setup layout constraints.
			this.AddConstraints(contentStackView.WithSameCenterX(this), contentStackView.WithSameCenterY(this), contentStackView.Width().EqualTo(440.0f));
		}
	}
}
