/*
 * A stat readout: a large light-grey value above a small grey caption, both centered. Value's top
 * is pinned to the view's top and the caption's bottom to the view's bottom, so the two labels
 * decide the view's height.
 */
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewElements
{
	public class DeviceStat : View
	{
		public DeviceStat(string label)
		{
			var nameLabel = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 12,
				StringValue = label,
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			
			AddSubview(nameLabel);
			AddSubview(Value);

			// The inequalities keep each label inside the view's width while it stays centered, so
			// the wider label sets the width.
			AddConstraints(
				Value.WithSameCenterX(this),
				Value.WithSameTop(this),
				Value.Left().GreaterThanOrEqualTo(0).LeftOf(this),
				Value.Right().LessThanOrEqualTo(0).RightOf(this));
			
			AddConstraints(
				nameLabel.WithSameCenterX(this),
				nameLabel.Below(Value, -2),
				nameLabel.WithSameBottom(this),
				nameLabel.Left().GreaterThanOrEqualTo(0).LeftOf(this),
				nameLabel.Right().LessThanOrEqualTo(0).RightOf(this));
		}

		public TextBlock Value { get; } = new TextBlock
		{
			FontSize = 19,
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
	}
}
