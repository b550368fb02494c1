/*
 * Builds a translucent charcoal overlay whose workout controls sit in a strip 315 points wide,
 * centred horizontally and as tall as the overlay. Several buttons share one spot and are meant to
 * be shown one at a time. Play, pause, pause-test and pause-cooldown are all centred, resume and
 * resume-cooldown sit at the strip's left edge, and end sits at its right edge. Only the play
 * button and the label beneath it start visible; showing and hiding the others is left to whoever
 * holds the public properties.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class RideMinimalDataViewOverlay : View
    {
        public RideMinimalDataViewOverlay()
        {
            // At 80% opacity, the ride data underneath shows through.
            BackgroundColor = Colors.Charcoal.ColorWithAlpha(0.8f);
            _container.AddSubview(PlayButton);
            _container.AddSubview(PauseButton);
            _container.AddSubview(ResumeButton);
            _container.AddConstraints(
                _container.WithSameLeft(ResumeButton),
                _container.WithSameCenterY(ResumeButton)
            );

            _container.AddConstraints(
                _container.WithSameCenterX(PauseButton),
                _container.WithSameCenterY(PauseButton)
            );
            
            _container.AddConstraints(
                _container.WithSameCenterX(PlayButton),
                _container.WithSameCenterY(PlayButton)
            );
            
            _container.AddSubview(PauseCooldownButton);
            _container.AddSubview(ResumeCooldownButton);
            _container.AddConstraints(
                _container.WithSameLeft(ResumeCooldownButton),
                _container.WithSameCenterY(ResumeCooldownButton)
            );

            _container.AddConstraints(
                _container.WithSameCenterX(PauseCooldownButton),
                _container.WithSameCenterY(PauseCooldownButton)
            );

            _container.AddSubview(PauseTestButton);
            _container.AddConstraints(
                _container.WithSameCenterX(PauseTestButton),
                _container.WithSameCenterY(PauseTestButton)
            );

            _container.AddSubview(EndButton);
            _container.AddSubview(PedalToPlayLabel);
            _container.AddConstraints(
                _container.WithSameRight(EndButton),
                _container.WithSameCenterY(EndButton)
                );
            // The label sits 4 points below the play button, so it follows that button rather than
            // the container's top.
            _container.AddConstraints(
                _container.WithSameCenterX(PedalToPlayLabel),
                PedalToPlayLabel.Below(PlayButton, 4)
                );

            AddSubview(_container);

            // The strip stays 315 points wide whatever the overlay's width, while its height
            // matches the overlay's.
            AddConstraints(
                _container.WithSameCenterX(this),
                _container.WithSameCenterY(this),
                _container.Width().EqualTo(315),
                _container.WithSameHeight(this)
            );
        }

        public NSButton PlayButton { get; } = new RideMinimalViewActionButton(Icons.DrawPlayIcon) {
            Title = "Start Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PauseButton { get; } = new RideMinimalViewActionButton(Icons.DrawPauseIcon) {
            Hidden = true,
            Title = "Pause Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton ResumeButton { get; } = new RideMinimalViewActionButton(Icons.DrawPlayIcon) {
            Hidden = true,
            Title = "Resume Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PauseTestButton { get; } = new RideMinimalViewActionButton(Icons.DrawPauseIcon) {
            Hidden = true,
            Title = "Pause Test",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PauseCooldownButton { get; } = new RideMinimalViewActionButton(Icons.DrawPauseIcon) {
            Hidden = true,
            Title = "Pause Cooldown",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton ResumeCooldownButton { get; } = new RideMinimalViewActionButton(Icons.DrawPlayIcon) {
            Hidden = true,
            Title = "Resume Cooldown",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton EndButton { get; } = new EndWorkoutButton() {
            Hidden = true,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public TextBlock PedalToPlayLabel { get; } = new TextBlock() {
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        /// <summary>
        /// Holds every control, so each is positioned relative to the strip rather than the whole
        /// overlay.
        /// </summary>
        private readonly View _container = new View {TranslatesAutoresizingMaskIntoConstraints = false};

        /// <summary>
        /// Pill-shaped text button whose fill changes with state: CharcoalLight normally, Grey on
        /// hover, CharcoalDark when selected.
        /// </summary>
        private class EndWorkoutButton : Button
        {
            public EndWorkoutButton() : base(false, false)
            {
                SetPainter(_ => Draw(Colors.CharcoalLight), ControlState.Normal);
                SetPainter(_ => Draw(Colors.Grey), ControlState.MouseOver);
                SetPainter(_ => Draw(Colors.CharcoalDark), ControlState.Selected);
            }

            /// <summary>
            /// With a height of 36 and the corner radius of 18 used in Draw, both ends are full
            /// semicircles.
            /// </summary>
            public override CGSize IntrinsicContentSize => new CGSize(125, 36);

            private void Draw(NSColor color)
            {
                var ctx = UIGraphics.GetCurrentContext();

                color.SetFill();
                var roundedRectanglePath = UIBezierPath.FromRoundedRect(Bounds, 18);
                roundedRectanglePath.Fill();

                // The 125-by-20 text box is offset 25 right and 11 down from the button's origin;
                // the paragraph style centres the text horizontally within that box.
                var textRect = new CGRect(25, 11, 125, 20);

                const string textToDisplay = "End Workout";
                var textStyle = new UIStringAttributes {
                    Font = UIFont.FromName("SFUIDisplay-Regular", 14),
                    ForegroundColor = Colors.GreyLighter,
                    ParagraphStyle = new NSMutableParagraphStyle {
                        Alignment = UITextAlignment.Center
                    }
                };
                var attrString = new NSAttributedString(textToDisplay, textStyle);
                // The measured height is scaled by 1.333, then used to centre vertically in the
                // box. A measured height of 15 gives 20, equal to the box height, so the text is
                // drawn at y = 11 + (20 - 20) / 2 = 11.
                var actualHeight = attrString.Size.Height * 1.333f;

                // Saving and restoring the context keeps the clip to the text box from affecting
                // anything drawn afterwards.
                ctx.SaveState();
                ctx.ClipToRect(textRect);
                attrString.DrawString(new CGPoint(textRect.GetMinX(), textRect.GetMinY() + (textRect.Height - actualHeight) / 2));
                ctx.RestoreState();
            }
        }
    }
}
