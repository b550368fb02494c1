/*
 * Builds an undo strip: a bold duration, a regular caption and an outlined Undo button, laid out
 * left to right on one line. The text blocks and the button are public, so callers can change the
 * wording and hook up the button after construction.
 */
using AppKit;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class ExtendIntervalUndo : View
    {
        public TextBlock DurationTextBlock { get; } = new TextBlock { TextColor = NSColor.White, StringValue = "+10 Minutes", Font = UIFont.FromName("SFUIDisplay-Bold", 16), TranslatesAutoresizingMaskIntoConstraints = false };

        public TextBlock LabelTextBlock { get; } = new TextBlock { TextColor = NSColor.White, StringValue = "added to Warmup", Font = UIFont.FromName("SFUIDisplay-Regular", 16), TranslatesAutoresizingMaskIntoConstraints = false };

        public Button Button { get; } = new OutlinedButton { HorizontalPadding = 6, VerticalPadding = 0, Style = OutlineButtonStyle.Dark, Title = "Undo", TranslatesAutoresizingMaskIntoConstraints = false };

        public ExtendIntervalUndo()
        {
            AddSubview(DurationTextBlock);
            AddSubview(LabelTextBlock);
            AddSubview(Button);

            // The duration sits on the left edge, with its vertical center offset by 2 points from
            // the view's center. The inequality constraints keep it between the top and bottom
            // edges without fixing the height.
            AddConstraints(DurationTextBlock.AtLeftOf(this), DurationTextBlock.WithSameCenterY(this).Minus(2), DurationTextBlock.Top().GreaterThanOrEqualTo(0).TopOf(this), DurationTextBlock.Bottom().LessThanOrEqualTo(0).BottomOf(this));
            AddConstraints(LabelTextBlock.ToRightOf(DurationTextBlock), LabelTextBlock.WithSameBaseline(DurationTextBlock));
            // The button sits 5 points after the caption and is pinned to the right edge, so the
            // view's width comes from its three children.
            AddConstraints(Button.ToRightOf(LabelTextBlock, 5), Button.WithSameCenterY(this), Button.Top().GreaterThanOrEqualTo(0).TopOf(this), Button.Bottom().LessThanOrEqualTo(0).BottomOf(this), Button.AtRightOf(this));
        }
    }
}
