/*
 * Builds the compact ride strip: a 580-point data panel centred between two plot views that take
 * the rest of the width on each side, with a ramp-test overlay laid over the whole strip. The data
 * panel and the overlay are the views of two child controllers created in field initializers, so
 * both exist before the constructor pins them. The overlay holds three full-size panels (welcome,
 * cooldown, complete). Each panel has a play button whose pedal-to-play label is shown or removed
 * through IsPedalToPlayLabelCollapsed. The strip reports only a 92-point height, leaving its width
 * to its superview, and raises LayedOut after each layout while visible.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class RideMinimalView : View
    {
        public MacRidePlotView LeftPlotView { get; } = new MacRidePlotView { TranslatesAutoresizingMaskIntoConstraints = false };
        public MacRidePlotView RightPlotView { get; } = new MacRidePlotView { TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// Both child controllers opt their views out of autoresizing masks, because the
        /// constructor positions those views only by constraints.
        /// </summary>
        public RideMinimalDataViewController MinimalDataViewController { get; } = new RideMinimalDataViewController { View = { TranslatesAutoresizingMaskIntoConstraints = false } };
        public RampTestMinimalOverlayViewController RampTestOverlayController { get; } = new RampTestMinimalOverlayViewController { View = { TranslatesAutoresizingMaskIntoConstraints = false } };


        public RideMinimalView()
        {
            // Register receives the two child controllers; their views are reached through
            // DataView and RampTestOverlay, which read the controllers' View each time.
            Register(MinimalDataViewController, RampTestOverlayController);

            AddSubview(DataView);
            AddSubview(LeftPlotView);
            AddSubview(RightPlotView);
            // The overlay is added last, so among these siblings it is drawn in front of the data
            // panel and both plots.
            AddSubview(RampTestOverlay);

            // The data panel keeps a fixed 580-point width and full height, centred horizontally.
            // In a 1280-point-wide strip, each plot below gets (1280 - 580) / 2 = 350 points.
            this.AddConstraints(
                DataView.WithSameCenterX(this),
                DataView.WithSameTop(this),
                DataView.WithSameBottom(this),
                DataView.Width().EqualTo(580)
                );

            // The left plot runs from the strip's left edge to the data panel's left edge, and the
            // right plot mirrors it, so the two plots share whatever width the panel leaves.
            this.AddConstraints(
                LeftPlotView.WithSameLeft(this),
                LeftPlotView.WithSameTop(this),
                LeftPlotView.ToLeftOf(DataView),
                LeftPlotView.WithSameBottom(this)
                );

            this.AddConstraints(
                RightPlotView.ToRightOf(DataView),
                RightPlotView.WithSameTop(this),
                RightPlotView.WithSameRight(this),
                RightPlotView.WithSameBottom(this)
                );

            // The overlay covers the whole strip, plots included, not just the data panel.
            this.AddConstraints(RampTestOverlay.SameAs(this));
        }

        public RideMinimalDataView DataView { get { return MinimalDataViewController.View; } }
        RampTestMinimalOverlay RampTestOverlay { get { return RampTestOverlayController.View; } }

        /// <summary>
        /// NoIntrinsicMetric leaves the width to the superview's side constraints, while 92
        /// supplies the height. RideShellView pins this strip only at its sides and bottom, so this
        /// value is where its height comes from.
        /// </summary>
        public override CGSize IntrinsicContentSize
        {
            get { return new CGSize(NoIntrinsicMetric, 92); }
        }

        /// <summary>
        /// Translucent cover hosting the three ramp-test panels; nothing in this class shows or
        /// hides one panel in favour of another.
        /// </summary>
        public class RampTestMinimalOverlay : View
        {
            /// <summary>
            /// Heading style for the panels: 16-point white, left aligned, wrapping by word.
            /// </summary>
            class TitleTextBlock : TextBlock
            {
                public TitleTextBlock(string text)
                {
                    AttributedStringValue = new NSAttributedString(text, new UIStringAttributes
                    {
                        Alignment = NSTextAlignment.Left,
                        Font = UIFont.FromName("SFUIDisplay-Regular", 16),
                        ForegroundColor = Colors.White,
                        LineBreakMode = NSLineBreakMode.ByWordWrapping
                    });
                }
            }

            /// <summary>
            /// Body style: 13-point medium grey, wrapping by word, so the PreferredMaxLayoutWidth
            /// each panel sets decides the line length.
            /// </summary>
            class MainTextBlock : TextBlock
            {
                public MainTextBlock(string text)
                {
                    AttributedStringValue = new NSAttributedString(text, new UIStringAttributes
                    {
                        Alignment = NSTextAlignment.Left,
                        Font = UIFont.FromName("SFUIDisplay-Regular", 13),
                        ForegroundColor = Colors.GreyMedium,
                        LineBreakMode = NSLineBreakMode.ByWordWrapping
                    });
                }
            }

            public RampTestMinimalOverlay()
            {
                // An 80 percent opaque charcoal fill dims the strip underneath while leaving it
                // faintly visible.
                BackgroundColor = Colors.Charcoal.ColorWithAlpha(0.8f);

                // All three panels fill the same bounds; Welcome is added last, so wherever more
                // than one is visible it is drawn on top.
                AddSubview(CompleteOverlay);
                AddSubview(CooldownOverlay);
                AddSubview(WelcomeOverlay);

                this.AddConstraints(CompleteOverlay.SameAs(this));
                this.AddConstraints(CooldownOverlay.SameAs(this));
                this.AddConstraints(WelcomeOverlay.SameAs(this));
            }

            public OverlayComplete CompleteOverlay { get; set; } = new OverlayComplete() { TranslatesAutoresizingMaskIntoConstraints = false };

            public class OverlayComplete : View
            {
                /// <summary>
                /// Holds the resume button and, when not collapsed, the pedal-to-play label that
                /// IsPedalToPlayLabelCollapsed adds and removes.
                /// </summary>
                readonly VerticalStackView _playStack;

                public OverlayComplete()
                {
                    // The row holds the play column, the text column and the finish button, 50
                    // points apart, and is centred in the panel.
                    var complete = new HorizontalStackView(50, true) { TranslatesAutoresizingMaskIntoConstraints = false };
                    _playStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
                    _playStack.AddSubview(ResumeTestButton);
                    var completeInfo = new VerticalStackView(5, false) { TranslatesAutoresizingMaskIntoConstraints = false };
                    var completeInfoHeading = new TitleTextBlock("Finished? Complete the Test") { TranslatesAutoresizingMaskIntoConstraints = false };
                    var completeInfoText = new MainTextBlock("Click “Finish Test” to calculate your new FTP. You will then be directed to the cool down portion of the workout.") { TranslatesAutoresizingMaskIntoConstraints = false };
                    // Capping the body at 350 points makes it wrap onto several lines instead of
                    // widening the row.
                    completeInfoText.PreferredMaxLayoutWidth = 350;
                    completeInfo.AddSubviews(completeInfoHeading, completeInfoText);

                    complete.AddSubviews(_playStack, completeInfo, FinishTestButton);

                    AddSubview(complete);
                    this.AddConstraints(
                        complete.WithSameCenterX(this),
                        complete.WithSameCenterY(this)
                        );
                }

                /// <summary>
                /// The label starts outside the stack, because the field defaults to true. Setting
                /// false appends it after the resume button, and setting true detaches it. The
                /// equality check makes repeated sets of the same value do nothing, so the label is
                /// never added a second time.
                /// </summary>
                public bool IsPedalToPlayLabelCollapsed
                {
                    get { return _isPedalToPlayLabelCollapsed; }
                    set
                    {
                        if (value == _isPedalToPlayLabelCollapsed)
                        {
                            return;
                        }

                        if (value)
                        {
                            PedalToPlayLabel.RemoveFromSuperview();
                        }
                        else
                        {
                            _playStack.AddSubview(PedalToPlayLabel);
                        }
                        _isPedalToPlayLabelCollapsed = value;
                    }
                }

                private bool _isPedalToPlayLabelCollapsed = true;

                public NSButton ResumeTestButton { get; } = new RideMinimalViewActionButton(ViewElements.Icons.DrawPlayIcon) { Title = "Resume Test", TranslatesAutoresizingMaskIntoConstraints = false };
                /// <summary>
                /// Its text is not set in this class, only its colour.
                /// </summary>
                public TextBlock PedalToPlayLabel { get; } = new TextBlock { TextColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
                public Controls.Base.Button FinishTestButton { get; } = new FinishTestButton { TranslatesAutoresizingMaskIntoConstraints = false };

            }

            public OverlayCooldown CooldownOverlay { get; set; } = new OverlayCooldown() { TranslatesAutoresizingMaskIntoConstraints = false };

            public class OverlayCooldown : View
            {
                readonly VerticalStackView _playStack;

                /// <summary>
                /// Same arrangement as OverlayComplete without a finish button: a play column
                /// beside a text column whose body ends in an End Workout link.
                /// </summary>
                public OverlayCooldown()
                {
                    _playStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };
                    _playStack.AddSubview(StartCooldownButton);
                    var cooldown = new VerticalStackView(5, false) { TranslatesAutoresizingMaskIntoConstraints = false };
                    var cooldownHeading = new TitleTextBlock("Spin Out The Fatigue") { TranslatesAutoresizingMaskIntoConstraints = false };
                    // The link text is built first. The plain sentence is then inserted at index
                    // 0, so it reads before the link and keeps its own bold grey attributes.
                    var endWorkoutText = HyperlinkTextBlock.Format("[[End Workout]]", 13, Colors.GreyLight);
                    endWorkoutText.Insert(new NSAttributedString("Congratulations on completing your FTP Test. Let’s proceed to the final stage of the workout — the cooldown. Not interested in the cooldown? ",
                         new NSStringAttributes { Font = UIFont.FromName("SFUIDisplay-Bold", 13), ForegroundColor = Colors.GreyMedium }), 0);
                    var cooldownText = new HyperlinkTextBlock { AttributedStringValue = endWorkoutText, TranslatesAutoresizingMaskIntoConstraints = false };
                    // A click on the link runs EndTest with a null parameter; until EndTest is
                    // assigned, the ?. makes the click do nothing.
                    cooldownText.LinkClicked += (s, e) => { EndTest?.Execute(null); };
                    cooldownText.PreferredMaxLayoutWidth = 500;
                    cooldown.AddSubviews(cooldownHeading, cooldownText);

                    var cooldownStack = new HorizontalStackView(50, true) { TranslatesAutoresizingMaskIntoConstraints = false };
                    cooldownStack.AddSubviews(_playStack, cooldown);

                    AddSubview(cooldownStack);
                    this.AddConstraints(
                        cooldownStack.WithSameCenterX(this),
                        cooldownStack.WithSameCenterY(this)
                        );
                }

                public ICommand EndTest { get; set; }
                /// <summary>
                /// Works as in OverlayComplete, adding and removing the label under the
                /// start-cooldown button.
                /// </summary>
                public bool IsPedalToPlayLabelCollapsed
                {
                    get { return _isPedalToPlayLabelCollapsed; }
                    set
                    {
                        if (value == _isPedalToPlayLabelCollapsed)
                        {
                            return;
                        }

                        if (value)
                        {
                            PedalToPlayLabel.RemoveFromSuperview();
                        }
                        else
                        {
                            _playStack.AddSubview(PedalToPlayLabel);
                        }
                        _isPedalToPlayLabelCollapsed = value;
                    }
                }

                private bool _isPedalToPlayLabelCollapsed = true;

                public TextBlock PedalToPlayLabel { get; } = new TextBlock { TextColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
                public NSButton StartCooldownButton { get; } = new RideMinimalViewActionButton(ViewElements.Icons.DrawPlayIcon) { Title = "Start Cooldown", TranslatesAutoresizingMaskIntoConstraints = false };
            }



            public OverlayWelcome WelcomeOverlay { get; set; } = new OverlayWelcome() { TranslatesAutoresizingMaskIntoConstraints = false };

            public class OverlayWelcome : View
            {
                readonly VerticalStackView _playStack;

                /// <summary>
                /// Welcome panel: a start-button column beside a heading and instructions capped at
                /// 500 points, with the row centred in the panel.
                /// </summary>
                public OverlayWelcome()
                {
                    var welcome = new HorizontalStackView(50, true) { TranslatesAutoresizingMaskIntoConstraints = false };
                    _playStack = new VerticalStackView(10, true) { TranslatesAutoresizingMaskIntoConstraints = false };

                    _playStack.AddSubview(StartTestButton);
                    var welcomeInfo = new VerticalStackView(5, false) { TranslatesAutoresizingMaskIntoConstraints = false };
                    var welcomeInfoHeading = new TitleTextBlock("Welcome to the RAMP Test") { TranslatesAutoresizingMaskIntoConstraints = false };
                    var welcomeInfoText = new MainTextBlock("This test is designed to push you to your limits. Match the Power to the Target until no longer able. Once at failure, stop pedaling (or pause the ride). At that time you will calculate your new FTP!") { TranslatesAutoresizingMaskIntoConstraints = false };
                    welcomeInfoText.PreferredMaxLayoutWidth = 500;
                    welcomeInfo.AddSubviews(welcomeInfoHeading, welcomeInfoText);

                    welcome.AddSubviews(_playStack, welcomeInfo);

                    AddSubview(welcome);

                    this.AddConstraints(
                        welcome.WithSameCenterX(this),
                        welcome.WithSameCenterY(this));
                }

                public bool IsPedalToPlayLabelCollapsed
                {
                    get { return _isPedalToPlayLabelCollapsed; }
                    set
                    {
                        if (value == _isPedalToPlayLabelCollapsed)
                        {
                            return;
                        }

                        if (value)
                        {
                            PedalToPlayLabel.RemoveFromSuperview();
                        }
                        else
                        {
                            _playStack.AddSubview(PedalToPlayLabel);
                        }
                        _isPedalToPlayLabelCollapsed = value;
                    }
                }

                private bool _isPedalToPlayLabelCollapsed = true;

                public NSButton StartTestButton { get; } = new RideMinimalViewActionButton(ViewElements.Icons.DrawPlayIcon) { Title = "Start Test", TranslatesAutoresizingMaskIntoConstraints = false };
                public TextBlock PedalToPlayLabel { get; } = new TextBlock { TextColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
            }

            /// <summary>
            /// While the overlay is hidden, presses stop here instead of reaching the base
            /// handling; when it is visible they pass through unchanged.
            /// </summary>
            public override void MouseDown(NSEvent theEvent)
            {
                if (!Hidden)
                {
                    base.MouseDown(theEvent);
                }
            }

            /// <summary>
            /// Mirrors MouseDown, so a release is filtered the same way as the press before it.
            /// </summary>
            public override void MouseUp(NSEvent theEvent)
            {
                if (!Hidden)
                {
                    base.MouseUp(theEvent);
                }
            }
        }

        /// <summary>
        /// Raised after every layout pass, but only while the strip is visible; a hidden strip lays
        /// out without notifying anyone.
        /// </summary>
        public event EventHandler LayedOut;

        public override void Layout()
        {
            // The base layout runs first, so subscribers see the subviews' final frames for this
            // pass.
            base.Layout();
            if (!Hidden) LayedOut?.Invoke(this, EventArgs.Empty);
        }
    }
}
