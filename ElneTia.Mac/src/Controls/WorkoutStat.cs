/*
 * Shows a statistic as a large grey value with a small bold title underneath. Both properties pass
 * straight through to the two text blocks.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls
{
    public class WorkoutStat : View
    {
        readonly TextBlock _value = new TextBlock { FontSize = 20, TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
        readonly TextBlock _title = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 12, TextColor = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false };

        public WorkoutStat(string title)
        {
            Title = title;

            AddSubview(_value);
            AddSubview(_title);

            // The value is pinned to the top and sides, and the title sits right below it and is
            // pinned to the bottom. Together they set the view's height.
            this.AddConstraints(_value.WithSameLeft(this), _value.WithSameTop(this), _value.WithSameRight(this));
            this.AddConstraints(
                _title.WithSameLeft(this),
                _title.Below(_value, verticalOffset: 0),
                _title.WithSameRight(this),
                _title.WithSameBottom(this));
        }

        public string Title { set { _title.StringValue = value; } get { return _title.StringValue; } }
        public string Value { set { _value.StringValue = value; } get { return _value.StringValue; } }

    }
}
