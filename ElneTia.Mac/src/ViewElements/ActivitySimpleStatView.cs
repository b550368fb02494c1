/*
 * A two-line statistic tile: a large medium-weight value text sits above a small bold caption, and
 * both are centred and as wide as the tile. Value and Title only read and write the two text
 * blocks' strings, so the tile keeps no state of its own.
 */
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.ViewElements
{
    public class ActivitySimpleStatView : View
    {
        readonly Controls.TextBlock _title;
        readonly Controls.TextBlock _value;

        public ActivitySimpleStatView()
        {
            _value = new Controls.TextBlock
                     {
                         Font = AppKit.NSFont.FromFontName("SFUIDisplay-Medium", 18f),
                         TextColor = Colors.CalendarStatValue,
                         TranslatesAutoresizingMaskIntoConstraints = false
                     };
            AddSubview(_value);

            _title = new Controls.TextBlock
                     {
                         Font = UIFont.FromName("SFUIDisplay-Bold", 12f),
                         TextColor = Colors.CalendarStatTitle,
                         StringValue = "Stat",
                         TranslatesAutoresizingMaskIntoConstraints = false
                     };
            AddSubview(_title);

            // The value is pinned to the tile's top and the caption to its bottom, with the value
            // placed above the caption, so the tile's height comes from the two texts stacked
            // together.
            AddConstraints(
                _value.WithSameCenterX(this),
                _value.WithSameTop(this),
                _value.WithSameWidth(this),

                _value.Above(_title),

                _title.WithSameCenterX(this),
                _title.WithSameBottom(this),
                _title.WithSameWidth(this)
            );
        }

        /// <summary>
        /// Whatever text is set here appears in the larger upper line, and Title sets the caption
        /// under it.
        /// </summary>
        public string Value
        {
            get { return _value.StringValue; }
            set { _value.StringValue = value; }
        }

        public string Title
        {
            get { return _title.StringValue; }
            set { _title.StringValue = value; }
        }
    }
}
