/*
 * A two-line statistic: a 20-point grey value on top and a 13-point bold light-grey title directly
 * below it. Both are pinned to the left and right edges, and the title is pinned to the bottom, so
 * the view's height is the value's height plus the title's height.
 */
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewElements
{
	public class PlanCalendarStatLarge : View
	{
		readonly TextBlock _value = new TextBlock {
			FontSize = 20f,
			TextColor = Colors.Grey,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		readonly TextBlock _title = new TextBlock {
			FontFamily = "SFUIDisplay-Bold",
			FontSize = 13f,
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public PlanCalendarStatLarge(string title)
		{
			_title.StringValue = title;
			AddSubview(_value);
			AddSubview(_title);
			// Auto Layout constraints are used because both text blocks disable autoresizing-mask
			// translation.
			this.AddConstraints(_value.WithSameLeft(this), _value.WithSameTop(this), _value.WithSameRight(this));
			this.AddConstraints(_title.WithSameLeft(this), _title.Below(_value, 0), _title.WithSameRight(this), _title.WithSameBottom(this));
		}

		public string Value
		{
			get { return _value.StringValue; }
			set { _value.StringValue = value; }
		}
	}
}
