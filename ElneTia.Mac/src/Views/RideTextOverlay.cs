/*
 * Shows one large caption centred over its parent: bold white text with a black outline and a drop
 * shadow. Setting StringValue on the inner view fades the old caption out, applies the new
 * attributed text and shrinks the font to fit the width. It then measures the wrapped height,
 * recentres the caption vertically and fades it back in. On layout the outer view gives the
 * caption its own size. The inner view's Layout then sets it to full width and the measured
 * height, centred vertically.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class RideTextOverlay : View
    {
        /// <summary>
        /// Upper font size for the caption. It is the initial FontSize and is passed as the size
        /// bounds when fitting the text to the width.
        /// </summary>
        private const float MaxFontSize = 72f;

        public ElneTia.Mac.Controls.TextBlock Text { get; } = new RideTextView
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = MaxFontSize,
        };

        #region constructors

        public RideTextOverlay()
        {
            AddSubview(Text);
        }

        #endregion

        /// <summary>
        /// This constructor skips the initializer above, so Text is never added as a subview.
        /// </summary>
        public RideTextOverlay(IntPtr handle)
            : base(handle)
        {
        }

        public override void Layout()
        {
            base.Layout();

            // Only the size follows the overlay's bounds; the caption keeps its existing location.
            Text.Frame = new CGRect(Text.Frame.Location, Bounds.Size);
        }

        #region Nested type: RideTextView

        private class RideTextView : ElneTia.Mac.Controls.TextBlock
        {
            /// <summary>
            /// Measured text height plus 10 points of padding. It is zero until the first non-null
            /// text is set, so before that Layout gives the caption zero height.
            /// </summary>
            private nfloat _textHeight;

            #region constructors

            public RideTextView()
            {
                WantsLayer = true;
                // Layer backing is turned on before the shadow is set up.
                SetShadow(true);
            }

            #endregion

            public RideTextView(IntPtr handle)
                : base(handle)
            {
            }

            #region properties

            public override string StringValue
            {
                get => base.StringValue;
                set
                {
                    // Reading the old value can throw ObjectDisposedException once the native
                    // object is gone. That exception is ignored and the update goes ahead. Setting
                    // the same text again returns early, so it does not fade out and back in.
                    try
                    {
                        if (value == base.StringValue) return;
                    }
                    catch (ObjectDisposedException)
                    {
                    }

                    // The new text is applied inside the callback passed to the fade to alpha 0,
                    // so the old caption is not replaced while it is still visible.
                    this.AnimateAlpha(0, 2, () =>
                    {
                        // If the view has been removed during the fade, nothing is applied. This
                        // also protects the uses of Superview further down.
                        if (Superview == null) return;
                        // A null value clears the text and returns before the fade-in, so the
                        // caption stays at alpha 0.
                        if (value == null)
                        {
                            AttributedStringValue = new NSAttributedString(string.Empty);
                            return;
                        }

                        // A negative strokeWidth in Cocoa draws both the fill and the outline. The
                        // result is white letters with a 2-point black stroke.
                        AttributedStringValue = new NSAttributedString(value,
                            foregroundColor: Colors.White,
                            backgroundColor: NSColor.Clear,
                            strokeColor: Colors.Black,
                            paragraphStyle: new NSMutableParagraphStyle
                            {
                                Alignment = NSTextAlignment.Center,
                                LineBreakMode = NSLineBreakMode.ByWordWrapping,
                            },
                            strokeWidth: -2f);

                        // The frame is set to the full parent bounds before fitting, so the font
                        // is sized against the whole available width.
                        Frame = Superview.Bounds;

                        this.AdjustTextToFitWidth(MaxFontSize, MaxFontSize, 10, 2);

                        // The padding adds 10 points to the measured height. For example, a
                        // measured height of 86 gives a caption 96 points tall.
                        _textHeight = MeasureText().Height + 10;

                        Layout();

                        this.AnimateAlpha(1, 2);
                    });
                }
            }

            #endregion

            public override void Layout()
            {
                base.Layout();

                // Centres the caption vertically across the full width. With a parent 300 high and
                // _textHeight 96, y = floor((300 - 96) / 2) = 102.
                Frame = new CGRect(
                    0,
                    Math.Floor((Superview.Bounds.Height - _textHeight)/2),
                    Superview.Bounds.Width,
                    _textHeight);
            }

            public CGRect MeasureText()
            {
                var options = new UIStringAttributes
                {
                    Font = Font,
                    ForegroundColor = Colors.White,
                    ParagraphStyle = new NSMutableParagraphStyle
                    {
                        Alignment = UITextAlignment.Center,
                    },
                };

                // The width is limited to the parent's width and the height is unlimited, so
                // Height is the height of the wrapped text. The measurement uses the plain string
                // with the current Font and ignores the stroke attributes. A null Value is
                // measured as "".
                return new NSString(AttributedStringValue.Value ?? "")
                    .GetBoundingRect(new CGSize(Superview.Bounds.Width, nfloat.MaxValue),
                        NSStringDrawingOptions.UsesLineFragmentOrigin,
                        options);
            }

            /// <summary>
            /// Passing true attaches a black shadow offset by (2, 3) with a blur of 3 and also sets
            /// it on the current graphics context. Passing false removes the shadow.
            /// </summary>
            public void SetShadow(bool enable)
            {
                if (enable)
                {
                    var shadow = Shadow = new NSShadow
                    {
                        ShadowColor = Colors.Black,
                        ShadowOffset = new CGSize(2, 3),
                        ShadowBlurRadius = 3,
                    };

                    shadow.Set();
                }
                else
                    Shadow = null;
            }
        }

        #endregion
    }
}
