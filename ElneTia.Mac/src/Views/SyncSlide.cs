/*
 * Lays out one feature slide: a heading, a description and a stack of red-square bullet points in
 * a 300-point column on the left, with an image to their right. Hide and Show fade the slide and
 * shift the image's vertical centre between an offset of 20 and 0. The result is that a shown
 * slide fades in while its image slides up 20 points.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views {
    public class SyncSlide : View {
        /// <summary>
        /// Image centre Y = slide centre Y + Constant: 20 while hidden, 0 while shown.
        /// </summary>
        private readonly NSLayoutConstraint _imageConstraint;

        public SyncSlide(string title, string description, string imagePath, System.Collections.Generic.IList<string> points) {
            var heading = new TextBlock {
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 26,
                StringValue = title,
                TextColor = Colors.White,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            var body = new TextBlock {
                StringValue = description,
                TextColor = Colors.GreyLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // Low horizontal compression resistance lets the description wrap to the 300-point
            // column instead of widening it.
            body.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
                body.PreferredMaxLayoutWidth = 260;

            var bulletPoints = new VerticalStackView(20) {TranslatesAutoresizingMaskIntoConstraints = false};
            bulletPoints.AddSubviews(points.Select(x => new BulletPoint(x)).ToArray());

            var image = new NSImageView {
                Image = new NSImage(imagePath),
                ImageAlignment = NSImageAlignment.Center,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // Low resistance in both directions lets the image view shrink below its image's size
            // to meet the height limit.
            image.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            image.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Vertical);

            AddSubview(heading);
            AddSubview(body);
            AddSubview(bulletPoints);
            AddSubview(image);

            this.AddConstraints(
                heading.WithSameLeft(this),
                heading.AtTopOf(this, 130),
                heading.Width().EqualTo(300));

            this.AddConstraints(
                body.WithSameLeft(this),
                body.Below(heading),
                body.Width().EqualTo(300));

            this.AddConstraints(
                bulletPoints.WithSameLeft(this),
                bulletPoints.Below(body, 20),
                bulletPoints.Width().EqualTo(300));

            // The image keeps at least 40 points less height than the slide.
            this.AddConstraints(
                image.ToRightOf(bulletPoints, 20),
                image.WithSameRight(this),
                image.Height().LessThanOrEqualTo().HeightOf(this).Minus(40));

            // Single() expects one constraint from the centre helper. It is kept so Hide and Show
            // can move it.
            AddConstraint(_imageConstraint = image.WithSameCenterY(this).ToLayoutConstraints().Single());

            // Every slide starts transparent and offset; SyncGettingStartedView reveals it with
            // Show.
            Hide();
        }

        /// <summary>
        /// This constructor builds no subviews and no image constraint, and Hide and Show read that
        /// constraint, so they need an instance made by the other constructor.
        /// </summary>
        public SyncSlide(IntPtr handle) : base(handle) {
        }

        /// <summary>
        /// Sets values directly with no animation, so a slide that is swapped out disappears at
        /// once.
        /// </summary>
        public void Hide() {
            AlphaValue = 0;
            _imageConstraint.Constant = 20;
        }

        /// <summary>
        /// Without animation it jumps to the shown state. Otherwise, over 0.3 seconds, the animator
        /// proxies fade the alpha to 1 and move the image offset to 0.
        /// </summary>
        public void Show(bool animate) {
            if (!animate) {
                AlphaValue = 1;
                _imageConstraint.Constant = 0;
            } else {
                this.RunDisposableAnimation(
                    context => {
                        context.Duration = 0.3f;
                        Animator.AlphaValue = 1;
                        _imageConstraint.Animator.Constant = 0;
                    });
            }
        }

        /// <summary>
        /// One bullet row: a 10×10 brand-red square inset 2 points and lowered 7 to sit near the
        /// text's first line, with wrapping text beside it.
        /// </summary>
        private class BulletPoint : View {
            public BulletPoint(string value) {
                var bullet = new PaintedView(r => Shapes.DrawRectangle(r, Colors.BrandRed), new CGSize(10, 10)) {
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                var body = new TextBlock {
                    StringValue = value,
                    TranslatesAutoresizingMaskIntoConstraints = false
                };
                body.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
                if (AppDelegate.IsYosemite)
                    body.PreferredMaxLayoutWidth = 260;

                AddSubview(bullet);
                AddSubview(body);

                this.AddConstraints(
                    bullet.AtLeftOf(this, 2),
                    bullet.AtTopOf(this, 7));

                // Text may end before the row's right edge but not past it, and its bottom sets
                // the row's height so long text grows the row.
                this.AddConstraints(
                    body.ToRightOf(bullet, 10),
                    body.WithSameTop(this),
                    body.Right().LessThanOrEqualTo().RightOf(this),
                    body.WithSameBottom(this));
            }
        }
    }
}
