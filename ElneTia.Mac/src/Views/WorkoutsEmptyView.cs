/*
 * Builds a charcoal panel with a search icon, a "No Workouts Found" heading and an explanatory
 * line, held in a vertical stack centered in the view, with a Clear Search & Filters button below.
 * The button is public so the owning code can handle its click. When AppDelegate.IsYosemite is
 * true, the description gets a preferred max width.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public sealed class WorkoutsEmptyView : View
    {
		public NSButton ClearFiltersButton { get; } = new OutlinedButton {
			Style = OutlineButtonStyle.Dark,
			Title = "Clear Search & Filters",
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		
        public WorkoutsEmptyView()
        {
            BackgroundColor = Colors.Charcoal;

            // The icon is painted at a fixed 110 × 110 size passed to PaintedView.
            var icon = new PaintedView(r => Icons.DrawSearch(r, null, true), new CGSize(110, 110))
            {
	            TranslatesAutoresizingMaskIntoConstraints = false
            };
            var heading = new TextBlock
            {
	            Alignment = NSTextAlignment.Center,
	            FontFamily = "SFUIDisplay-Bold",
	            FontSize = 26,
                StringValue = "No Workouts Found",
                TextColor = Colors.GreyLighter,
	            TranslatesAutoresizingMaskIntoConstraints = false,
            };
            var description = new TextBlock
            {
	            Alignment = NSTextAlignment.Center,
                StringValue = "There are no workouts that match your criteria. Try clearing your search or adjusting workout filters.",
                TextColor = Colors.GreyLight,
	            TranslatesAutoresizingMaskIntoConstraints = false
            };
            // Low horizontal compression resistance lets the 440-wide stack constrain the
            // description instead of its text widening the stack.
            description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
            {
                // Sets an initial max width of 440 (in case it is laid out with a width > 440, otherwise constrained to 440) to fix NSTextField height issues
                description.PreferredMaxLayoutWidth = 440;
            }

            var textStack = new VerticalStackView(10, true)
            {
				TranslatesAutoresizingMaskIntoConstraints = false
            };
            textStack.AddSubviews(icon, heading, description);

            AddSubview(textStack);

            AddSubview(ClearFiltersButton);

	        // Only the text stack is centered, in both axes; the button hangs 20 points below it,
	        // so the group as a whole sits below center.
	        this.AddConstraints(
				textStack.WithSameCenterX(this),
				textStack.WithSameCenterY(this),
				textStack.Width().EqualTo(440)
			);
            this.AddConstraints(
				ClearFiltersButton.WithSameCenterX(this),
				ClearFiltersButton.Below(textStack, 20)
			);
		}
    }
}
