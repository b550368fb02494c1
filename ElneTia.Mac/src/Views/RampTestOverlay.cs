/*
 * Covers its parent with a half-transparent black backdrop and three ramp-test panels: welcome,
 * cooldown and complete. Each panel is pinned to fill the overlay, and all three are added at
 * once. This class never hides any of them, so their visibility and the cooldown's EndTest command
 * are set through the public panel properties. While the overlay is visible it swallows mouse down
 * and up events. The nested TitleTextBlock and MainTextBlock give every panel the same white title
 * style and grey body style. Each panel centres its stack and wraps its text at
 * MainTextPreferredWidth.
 */
using AppKit;
using Foundation;
using System;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using static ElneTia.Mac.AdvancedFluentLayoutExtensions;
using static ElneTia.Mac.FluentLayoutExtensions;

namespace ElneTia.Mac.Views

{
    public class RampTestOverlay : View
    {
        /// <summary>
        /// All three panels use this as the preferred wrap width of their text. Complete and
        /// Welcome also fix their stack width to it, so with 400 the text column is 400 points wide
        /// whatever the overlay size.
        /// </summary>
        private const int MainTextPreferredWidth = 400;

        public RampTestOverlayComplete RampTestOverlayCompleteView { get; } = new RampTestOverlayComplete
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public RampTestOverlayCooldown RampTestOverlayCooldownView { get; } = new RampTestOverlayCooldown
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public RampTestOverlayWelcome RampTestOverlayWelcomeView { get; } = new RampTestOverlayWelcome
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public RampTestOverlay()
        {
            // AlphaValue is set on this separate backdrop view rather than on the overlay. The
            // panels are siblings of the backdrop, not children, so they stay fully opaque.
            var background = new View
            {
                AlphaValue = 0.5f,
                BackgroundColor = Colors.Black,
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            // The order of these calls sets the z-order: the backdrop at the bottom, then
            // Complete, then Cooldown, with Welcome on top. If several panels are visible at once,
            // the later ones cover the earlier ones.
            AddSubview(background);
            AddSubview(RampTestOverlayCompleteView);
            AddSubview(RampTestOverlayCooldownView);
            AddSubview(RampTestOverlayWelcomeView);

            this.SubviewsDoNotTranslateAutoresizingMaskIntoConstraints();

            // A margin of 0f makes the backdrop and each panel match the overlay's bounds exactly.
            // Each panel then centres its own content inside that full area.
            this.AddConstraints(background.SameAs(this, 0f));
            this.AddConstraints(RampTestOverlayCompleteView.SameAs(this, 0f));
            this.AddConstraints(RampTestOverlayCooldownView.SameAs(this, 0f));
            this.AddConstraints(RampTestOverlayWelcomeView.SameAs(this, 0f));
        }

        /// <summary>
        /// This constructor runs only the property initializers. The three panels are created, but
        /// none is added as a subview, no backdrop exists and no constraints are set.
        /// </summary>
        public RampTestOverlay(IntPtr handle)
            : base(handle)
        {
        }

        /// <summary>
        /// The base handler is called only while the overlay is hidden. While it is shown, the
        /// event is not passed on along the responder chain, so a click on the overlay does not act
        /// on the views behind it.
        /// </summary>
        public override void MouseDown(NSEvent theEvent)
        {
            if (Hidden)
            {
                base.MouseDown(theEvent);
            }
        }

        /// <summary>
        /// Uses the same rule as MouseDown, so a press and its release are either both passed on or
        /// both swallowed.
        /// </summary>
        public override void MouseUp(NSEvent theEvent)
        {
            if (Hidden)
            {
                base.MouseUp(theEvent);
            }
        }

        #region Nested type: TitleTextBlock

        /// <summary>
        /// Centred white title text in SFUIDisplay-Regular at 20 points. It is shared by all three
        /// panels so their headings match.
        /// </summary>
        private class TitleTextBlock : TextBlock
        {
            public TitleTextBlock(string text)
            {
                // The text is built from a single attributed string, so the whole title gets one
                // font, colour and paragraph style.
                AttributedStringValue = new NSAttributedString(text, new PaintCode.Base.UIStringAttributes
                {
                    Alignment = NSTextAlignment.Center,
                    Font = PaintCode.Base.UIFont.FromName("SFUIDisplay-Regular", 20),
                    ForegroundColor = Colors.White,
                    ParagraphStyle = new NSMutableParagraphStyle
                    {
                        Alignment = UITextAlignment.Justified,
                    },
                });
            }
        }

        #endregion

        #region Nested type: MainTextBlock

        /// <summary>
        /// Body text in grey-medium SFUIDisplay-Regular at 15 points, centred by both the alignment
        /// and the paragraph style.
        /// </summary>
        private class MainTextBlock : TextBlock
        {
            public MainTextBlock(string text)
            {
                AttributedStringValue = new NSAttributedString(text, new PaintCode.Base.UIStringAttributes
                {
                    Alignment = NSTextAlignment.Center,
                    Font = PaintCode.Base.UIFont.FromName("SFUIDisplay-Regular", 15),
                    ForegroundColor = Colors.GreyMedium,
                    ParagraphStyle = new NSMutableParagraphStyle
                    {
                        Alignment = UITextAlignment.Center,
                    },
                });
            }
        }

        #endregion

        #region Nested type: RampTestOverlayCooldown

        /// <summary>
        /// Panel shown for the cooldown stage. It holds a title, an explanation and a clickable
        /// line that runs EndTest.
        /// </summary>
        public class RampTestOverlayCooldown : View
        {
            public const string SpinOutTitle = "Spin Out The Fatigue";
            public const string SpinOutMainText = "Congratulations on completing your FTP Test. Let’s proceed to the final stage of the workout — the cooldown.";

            public TextBlock Title { get; } = new TitleTextBlock(SpinOutTitle)
            {
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            public TextBlock MainText { get; } = new MainTextBlock(SpinOutMainText)
            {
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            public RampTestOverlayCooldown()
            {
                // A priority of 50 is far below the usual layout priorities. The label then gives
                // way horizontally and wraps at PreferredMaxLayoutWidth instead of pushing the
                // stack wider. Unlike the other two panels, this panel sets the wrap width on
                // every system.
                Title.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
                Title.PreferredMaxLayoutWidth = MainTextPreferredWidth;

                MainText.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
                MainText.PreferredMaxLayoutWidth = MainTextPreferredWidth;
                
                // Format returns an attributed string that can be changed, because Insert is
                // called on it next. Inserting at index 0 puts the bold grey prompt in front of
                // the formatted link text on the same line.
                var hyperlinkText = HyperlinkTextBlock.Format("[[End Workout]]", 13, Colors.GreyLight);
                hyperlinkText.Insert(new NSAttributedString("Not interested in the cooldown? ", new NSStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Bold", 13),
                    ForegroundColor = Colors.GreyMedium,
                }), 0);

                var hyperlinkTextBlock = new HyperlinkTextBlock
                {
                    AttributedStringValue = hyperlinkText,
                    TranslatesAutoresizingMaskIntoConstraints = false,
                };

                // A click runs EndTest with a null parameter. Because of the null-conditional
                // call, nothing happens when no command has been assigned. CanExecute is not
                // checked first.
                hyperlinkTextBlock.LinkClicked += (s, e) =>
                {
                    EndTest?.Execute(null);
                };

                hyperlinkTextBlock.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
                hyperlinkTextBlock.PreferredMaxLayoutWidth = MainTextPreferredWidth;

                // Items are stacked top to bottom in the order they are added: title, body text,
                // then the link line. The margins grow from 16 to 24 points.
                var mainStackView = new VerticalStackBuilder();
                mainStackView.AddSubview(Title);
                mainStackView.AddSubview(MainText, margin: 16f);
                mainStackView.AddSubview(hyperlinkTextBlock, margin: 24f);

                var stackView = mainStackView.Build();

                AddSubview(stackView);

                // Only centring constraints are set here, with no fixed width. The stack's width
                // comes from its content, which the 400-point preferred widths above keep in
                // check.
                this.AddConstraints(new[]
                {
                    stackView.WithSameCenterX(this),
                    stackView.WithSameCenterY(this),
                });
            }

            /// <summary>
            /// Defaults to null, which leaves the End Workout link with no effect until a command
            /// is set.
            /// </summary>
            public System.Windows.Input.ICommand EndTest { get; set; }
        }

        #endregion


        #region Nested type: RampTestOverlayComplete
        /// <summary>
        /// Final panel of the test. It shows a small "FINISHED?" label, a title, instructions and a
        /// FinishTestButton.
        /// </summary>
        public class RampTestOverlayComplete : View
        {
            private const string CompleteTestMainText = "Click \"Finish Test\" to calculate your new FTP. You will then be directed to the cool down portion of the workout.";

            private const string CompleteTestTitle = "Complete Test";

            #region constructors

            /// <summary>
            /// All four properties are get-only. They can be assigned only here, so this
            /// constructor must create them before setting their priorities or adding them to the
            /// stack.
            /// </summary>
            public RampTestOverlayComplete()
            {
                AboveTitleText = new TextBlock
                {
                    Alignment = NSTextAlignment.Justified,
                    AttributedStringValue =
                        new NSAttributedString("FINISHED?",
                            new PaintCode.Base.UIStringAttributes
                            {
                                Font = UIFont.FromName("SFUIDisplay-Regular", 12),
                                ForegroundColor = Colors.Grey,
                                ParagraphStyle = new NSMutableParagraphStyle
                                {
                                    Alignment = UITextAlignment.Center,
                                },
                            }),
                    TranslatesAutoresizingMaskIntoConstraints = false,
                };

                Title = new TitleTextBlock(CompleteTestTitle)
                {
                    TranslatesAutoresizingMaskIntoConstraints = false,
                };

                MainText = new MainTextBlock(CompleteTestMainText)
                {
                    TranslatesAutoresizingMaskIntoConstraints = false,
                };

                FinishTestButton = new FinishTestButton
                {
                    TranslatesAutoresizingMaskIntoConstraints = false,
                };

                Title.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);

                // The preferred wrap width is set only when AppDelegate.IsYosemite is true.
                // Otherwise the text wraps to the stack's fixed width, which is constrained below.
                if (AppDelegate.IsYosemite)
                {
                    Title.PreferredMaxLayoutWidth = MainTextPreferredWidth;
                }

                MainText.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);

                if (AppDelegate.IsYosemite)
                {
                    MainText.PreferredMaxLayoutWidth = MainTextPreferredWidth;
                }

                // The button also gets low horizontal compression resistance, so it cannot widen
                // the stack past its fixed width.
                FinishTestButton.SetContentCompressionResistancePriority(50f,
                    NSLayoutConstraintOrientation.Horizontal);

                AboveTitleText.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);

                if (AppDelegate.IsYosemite)
                {
                    AboveTitleText.PreferredMaxLayoutWidth = MainTextPreferredWidth;
                }

                // Items are stacked top to bottom: the "FINISHED?" label, then the title 14 points
                // below, the body 16 points below that and the button 24 points further down.
                var mainStackView = new VerticalStackBuilder();
                mainStackView.AddSubview(AboveTitleText);
                mainStackView.AddSubview(Title, margin: 14f);
                mainStackView.AddSubview(MainText, margin: 16f);
                mainStackView.AddSubview(FinishTestButton, margin: 24f);

                var stackView = mainStackView.Build();

                AddSubview(stackView);

                // Fixed at the text's 400-point wrap width.
                this.AddConstraints(new[]
                {
                    stackView.WithSameCenterY(this),
                    stackView.WithSameCenterX(this),
                    stackView.Width().EqualTo(MainTextPreferredWidth),
                });
            }

            #endregion

            #region properties

            public TextBlock AboveTitleText { get; }

            public TextBlock Title { get; }

            public TextBlock MainText { get; }

            /// <summary>
            /// The property is typed as NSView rather than as the button class. Members specific to
            /// the button are only reachable by casting.
            /// </summary>
            public NSView FinishTestButton { get; }

            #endregion
        }

        #endregion

        #region Nested type: RampTestOverlayWelcome

        /// <summary>
        /// Opening panel with a title and a short explanation of the test, and no controls.
        /// </summary>
        public class RampTestOverlayWelcome : View
        {
            public const string WelcomeMainText = "This test is designed to push you to your limits. " +
                                                  "Match the Power to the Target until no longer able. " +
                                                  "Once at failure, stop pedaling (or pause the ride). " +
                                                  "At that time you will calculate your new FTP!";

            public const string WelcomeTitle = "Welcome to the RAMP Test";

            public TextBlock Title { get; } = new TitleTextBlock(WelcomeTitle)
            {
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            public TextBlock MainText { get; } = new MainTextBlock(WelcomeMainText)
            {
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            public RampTestOverlayWelcome()
            {
                Title.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);

                // As in the Complete panel, the wrap width is set only when IsYosemite is true.
                // Elsewhere the text wraps to the fixed stack width set below.
                if (AppDelegate.IsYosemite)
                {
                    Title.PreferredMaxLayoutWidth = MainTextPreferredWidth;
                }

                MainText.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);

                if (AppDelegate.IsYosemite)
                {
                    MainText.PreferredMaxLayoutWidth = MainTextPreferredWidth;
                }

                // Unlike the other panels, this one uses VerticalStackView directly instead of
                // VerticalStackBuilder. It adds the title and then the body text, in that order.
                var stackView = new VerticalStackView(16)
                {
                    TranslatesAutoresizingMaskIntoConstraints = false,
                };
                
                stackView.AddSubview(Title);
                stackView.AddSubview(MainText);

                AddSubview(stackView);

                // The stack is centred and fixed to MainTextPreferredWidth, which keeps the text
                // column 400 points wide on every system.
                this.AddConstraints(new[]
                {
                    stackView.WithSameCenterY(this),
                    stackView.WithSameCenterX(this),
                    stackView.Width().EqualTo(MainTextPreferredWidth),
                });
            }

        }

        #endregion
    }
}
