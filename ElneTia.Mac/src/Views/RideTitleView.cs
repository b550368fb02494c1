/*
 * Draws the ride title bar: a close button, a painted logo and a truncating workout name in a row.
 * IsSlim switches between a full 44-point bar and a compact 22-point one. It does so by hiding the
 * close button, changing three stored constraint constants and redrawing the logo at half scale.
 * The height is reported as the intrinsic content size, so layout picks up each change once it is
 * invalidated.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.ViewElements;
namespace ElneTia.Mac.Views
{
    public class RideTitleView : PaintedView
    {
        readonly TextBlock _name;

        /// <summary>
        /// These constraints are kept so that IsSlim can change their constants in place rather
        /// than rebuild the layout.
        /// </summary>
        readonly NSLayoutConstraint _closeButtonWidthConstraint;
        readonly NSLayoutConstraint _nameLeftMarginConstraint;
        readonly NSLayoutConstraint _logoWidthConstraint;

        public MinimizeCloseButton CloseButton { get; }

        /// <summary>
        /// The close button at the left, the logo after it, then the workout name; the three width and
        /// margin constraints are the ones IsSlim changes.
        /// </summary>
        public RideTitleView()
        {
            CloseButton = new MinimizeCloseButton { TranslatesAutoresizingMaskIntoConstraints = false };
            var logo = new PaintedView(DrawLogo) { TranslatesAutoresizingMaskIntoConstraints = false };
            _name = new TextBlock
            {
                FontFamily = "SFUIDisplay-Medium",
                FontSize = 14,
                LineBreakMode = NSLineBreakMode.TruncatingTail,
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            AddSubview(CloseButton);
            AddSubview(logo);
            AddSubview(_name);

            // The name is centered vertically and may not pass the right edge; with tail
            // truncation, a long name is cut short instead of widening the bar.
            this.AddConstraints(
                CloseButton.WithSameLeft(this),
                CloseButton.WithSameTop(this),
                CloseButton.WithSameBottom(this),
                logo.ToRightOf(CloseButton),
                logo.WithSameTop(this),
                logo.WithSameBottom(this),
                _name.WithSameCenterY(this),
                _name.Right().LessThanOrEqualTo().RightOf(this));

            AddConstraint(_closeButtonWidthConstraint = CloseButton.Width().EqualTo(54).ToLayoutConstraints().Single());
            AddConstraint(_logoWidthConstraint = logo.Width().EqualTo(190).ToLayoutConstraints().Single());
            AddConstraint(_nameLeftMarginConstraint = _name.ToRightOf(logo, 20).ToLayoutConstraints().Single());
        }

        /// <summary>
        /// There is no intrinsic width, so the width comes from the container. The height is 22
        /// when slim and 44 otherwise.
        /// </summary>
        public override CGSize IntrinsicContentSize => new CGSize(View.NoIntrinsicMetric, (nfloat)(IsSlim ? 22 : 44));

        /// <summary>
        /// The slim state is stored only as the close button's visibility, so hiding that button
        /// anywhere else also flips IsSlim. Slim gives button width 0, logo 95 and name margin 10;
        /// full gives 54, 190 and 20.
        /// </summary>
        public bool IsSlim
        {
            get => CloseButton.Hidden;
            set
            {
                CloseButton.Hidden = value;
                _closeButtonWidthConstraint.Constant = value ? 0 : 54;
                _logoWidthConstraint.Constant = value ? 95 : 190;
                _nameLeftMarginConstraint.Constant = value ? 10 : 20;

                // Needed so the new height of 22 or 44 reaches layout.
                InvalidateIntrinsicContentSize();
            }
        }

        public string Name
        {
            get => _name.StringValue;
            // Null is stored as an empty string.
            set => _name.StringValue = value ?? string.Empty;
        }

        /// <summary>
        /// Ignores the rect and scales the logo to 0.5 when slim, matching the halved logo width.
        /// </summary>
        void DrawLogo(CGRect r)
        {
            ElneTia.Mac.ViewElements.Icons.DrawElneTiaLogoHorizontal(IsSlim ? 0.5f : 1f);
        }
    }
}
