using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Header of a saved workout record. The controls are get-only, so callers bind to these
    /// instances rather than replace them.
    /// </summary>
    public class WorkoutRecordViewHeader : PaintedView
    {
        public TextBlock Title { get; }
        public TextBlock RiddenOn { get; }
        public FavoriteButton FavoriteButton { get; }
        public PopoutButton AnalyzeRideButton { get; }

        /// <summary>
        /// Title, star and ride date in one row on the left, the analyze button at the right
        /// edge, over a 1-point rule on the last row (y = height - 1).
        /// </summary>
        public WorkoutRecordViewHeader() : base(r => {
            Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1);
        })
        {
            Title = new TextBlock
            {
                FontFamily = "BebasNeueBold",
                FontSize = 48,
                LineBreakMode = NSLineBreakMode.TruncatingTail,
                TextColor = Colors.Charcoal,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // A long name gives way first, so the star, the date and the button keep their width.
            Title.SetContentCompressionResistancePriority(249, NSLayoutConstraintOrientation.Horizontal);
            FavoriteButton = new FavoriteButton { TranslatesAutoresizingMaskIntoConstraints = false };
            RiddenOn = new TextBlock
            {
                FontSize = 18,
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            AnalyzeRideButton = new PopoutButton { Title = "Analyze Ride", TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(Title);
            AddSubview(FavoriteButton);
            AddSubview(RiddenOn);
            AddSubview(AnalyzeRideButton);

            this.AddConstraints(
                Title.WithSameLeft(this),
                Title.WithSameCenterY(this),
                FavoriteButton.ToRightOf(Title, 15),
                FavoriteButton.WithSameCenterY(Title),
                RiddenOn.ToRightOf(FavoriteButton, 20),
                RiddenOn.WithSameCenterY(Title),
                AnalyzeRideButton.Left().GreaterThanOrEqualTo().RightOf(RiddenOn).Plus(20),
                AnalyzeRideButton.WithSameRight(this),
                AnalyzeRideButton.WithSameCenterY(Title));
        }
    }
}
