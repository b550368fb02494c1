/*
 * A smaller two-line statistic: a 13-point value above a 10-point bold title, stacked and pinned
 * edge to edge the same way as the large variant. The two colours swap according to
 * useLightColorScheme.
 */
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewElements
{
	public class PlanCalendarStatSmall : View
	{
		readonly TextBlock _value = new TextBlock {
			FontSize = 13f,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		readonly TextBlock _title = new TextBlock {
			FontFamily = "SFUIDisplay-Bold",
			FontSize = 10f,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public PlanCalendarStatSmall(string title, bool useLightColorScheme = true)
		{
			_title.StringValue = title;
			// When the flag is true (the default), the title is GreyLight and the value is Grey.
			// When it is false, the two colours swap.
			_title.TextColor = useLightColorScheme ? Colors.GreyLight : Colors.Grey;
			_value.TextColor = useLightColorScheme ? Colors.Grey : Colors.GreyLight;
			AddSubview(_value);
			AddSubview(_title);
			// The value is pinned to the top and the title to the bottom with no gap, so both text
			// heights determine the view's height.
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
