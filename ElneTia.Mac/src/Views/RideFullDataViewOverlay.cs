/*
 * Lays a translucent black layer over the ride figures. It holds one large pill-shaped action
 * button centred in a 315-point column, a prompt label below it and an End Workout button below
 * that. The play, pause and resume buttons for the workout, cooldown and test all share the same
 * centre, and only PlayButton starts visible, so whichever one is unhidden appears in the same
 * spot. ActionButton paints a green pill in three shades for normal, hover and pressed, with an
 * icon and its title. EndWorkoutButton paints a fixed-size charcoal pill with a fixed caption.
 */
using AppKit;

using CoreGraphics;

using System;

using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class RideFullDataViewOverlay : Controls.Base.View
    {
        /// <summary>
        /// This fixed-width column holds every control, and the overlay centres it.
        /// </summary>
        private readonly View _container = new View
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// This is the only button visible at construction; the pedal prompt and the End button are
        /// positioned relative to it.
        /// </summary>
        public NSButton PlayButton { get; } = new ActionButton(Icons.DrawPlayIcon)
        {
            Title = "Start Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Hidden, like every action button other than PlayButton, and centred on the same point as
        /// PlayButton.
        /// </summary>
        public NSButton PauseButton { get; } = new ActionButton(Icons.DrawPauseIcon)
        {
            Hidden = true,
            Title = "Pause Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton ResumeButton { get; } = new ActionButton(Icons.DrawPlayIcon)
        {
            Hidden = true,
            Title = "Resume Workout",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PlayCooldownButton { get; } = new ActionButton(Icons.DrawPlayIcon)
        {
            Hidden = true,
            Title = "Start Cooldown",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PauseCooldownButton { get; } = new ActionButton(Icons.DrawPauseIcon)
        {
            Hidden = true,
            Title = "Pause Cooldown",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton ResumeCooldownButton { get; } = new ActionButton(Icons.DrawPlayIcon)
        {
            Hidden = true,
            Title = "Resume Cooldown",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PlayTestButton { get; } = new ActionButton(Icons.DrawPlayIcon)
        {
            Hidden = true,
            Title = "Start Test",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton PauseTestButton { get; } = new ActionButton(Icons.DrawPauseIcon)
        {
            Hidden = true,
            Title = "Pause Test",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton ResumeTestButton { get; } = new ActionButton(Icons.DrawPlayIcon)
        {
            Hidden = true,
            Title = "Resume Test",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Starts hidden; EndWorkoutButton paints its own caption, so no Title is set here.
        /// </summary>
        public NSButton EndButton { get; } = new EndWorkoutButton
        {
            Hidden = true,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Created without any text or style.
        /// </summary>
        public TextBlock PedalToPlayLabel { get; } = new TextBlock
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public RideFullDataViewOverlay()
        {
            // The background is 80% opaque black, so the ride figures stay faintly visible
            // underneath.
            BackgroundColor = Colors.Black.ColorWithAlpha(0.8f);

            // The three workout buttons are added on one centre, so they overlap; their Hidden
            // settings decide which one shows.
            _container.AddSubview(PlayButton);
            _container.AddSubview(PauseButton);
            _container.AddSubview(ResumeButton);

            _container.AddConstraints(
                ResumeButton.WithSameCenterX(_container),
                ResumeButton.WithSameCenterY(_container));

            _container.AddConstraints(
               PauseButton.WithSameCenterX(_container),
               PauseButton.WithSameCenterY(_container));

            _container.AddConstraints(
                PlayButton.WithSameCenterX(_container),
                PlayButton.WithSameCenterY(_container));

            _container.AddSubview(PlayCooldownButton);
            _container.AddSubview(PauseCooldownButton);
            _container.AddSubview(ResumeCooldownButton);

            _container.AddConstraints(
                ResumeCooldownButton.WithSameCenterX(_container),
                ResumeCooldownButton.WithSameCenterY(_container));

            _container.AddConstraints(
               PauseCooldownButton.WithSameCenterX(_container),
               PauseCooldownButton.WithSameCenterY(_container));

            _container.AddConstraints(
                PlayCooldownButton.WithSameCenterX(_container),
                PlayCooldownButton.WithSameCenterY(_container));

            _container.AddSubview(PlayTestButton);
            _container.AddSubview(PauseTestButton);
            _container.AddSubview(ResumeTestButton);

            _container.AddConstraints(
                ResumeTestButton.WithSameCenterX(_container),
                ResumeTestButton.WithSameCenterY(_container));

            _container.AddConstraints(
               PauseTestButton.WithSameCenterX(_container),
               PauseTestButton.WithSameCenterY(_container));

            _container.AddConstraints(
                PlayTestButton.WithSameCenterX(_container),
                PlayTestButton.WithSameCenterY(_container));

            _container.AddSubview(EndButton);

            _container.AddSubview(PedalToPlayLabel);

            // The prompt sits 10 points under PlayButton and the End button 10 points under the
            // prompt. Every ActionButton is 54 high and shares PlayButton's centre, so this stack
            // lines up under whichever one is showing.
            _container.AddConstraints(PedalToPlayLabel.WithSameCenterX(_container), PedalToPlayLabel.Below(PlayButton, 10));

            _container.AddConstraints(EndButton.WithSameCenterX(_container), EndButton.Below(PedalToPlayLabel, 10));

            AddSubview(_container);

            // The container is 315 wide, as tall as the overlay, and centred in it.
            AddConstraints(
                _container.WithSameCenterX(this),
                _container.WithSameCenterY(this),
                _container.Width().EqualTo(315),
                _container.WithSameHeight(this));
        }

        /// <summary>
        /// A green pill button that draws a caller-supplied icon and draws its title starting 63
        /// points in.
        /// </summary>
        private class ActionButton : Button
        {
            private readonly Action<NSColor, float> _drawIcon;
            public ActionButton(Action<NSColor, float> drawIcon) : base(false, false)
            {
                // A null painter would only fail at draw time, so it is rejected at construction.
                if (drawIcon == null)
                {
                    throw new ArgumentNullException(nameof(drawIcon));
                }

                _drawIcon = drawIcon;

                // The normal, hover and pressed painters differ only in the fill colour they pass
                // to Draw.
                SetPainter(_ => Draw(Colors.Green), ControlState.Normal);
                SetPainter(_ => Draw(Colors.GreenHover), ControlState.MouseOver);
                SetPainter(_ => Draw(Colors.GreenPressed), ControlState.Selected);

                // Object initializers run after the constructor, so this 21-point font is already
                // set when an initializer assigns Title and the attributed title is built.
                FontFamily = "SFUIDisplay-Bold";
                FontSize = 21;
            }

            public override CGSize IntrinsicContentSize
            {
                // The width is the title's width plus 98 points, and the height is fixed at 54: a
                // 150-point title gives 248 by 54.
                get { return new CGSize(AttributedTitle.Size.Width + 98, 54); }
            }

            public override string Title
            {
                get { return base.Title; }
                set
                {
                    // The title is stored only as white attributed text in the current Font, and
                    // null becomes an empty string; later Font changes do not restyle it.
                    AttributedTitle = new Foundation.NSAttributedString(value ?? string.Empty, new PaintCode.Base.UIStringAttributes
                    {
                        Font = Font,
                        ForegroundColor = Colors.White
                    });
                }
            }

            private void Draw(NSColor color)
            {
                var ctx = ElneTia.Mac.PaintCode.Base.UIGraphics.GetCurrentContext();

                color.SetFill();

                // A corner radius of half the height gives fully round ends.
                PaintCode.Base.UIBezierPath.FromRoundedRect(Bounds, Bounds.Height / 2).Fill();

                // The icon delegate is called with white and 1; where it draws is decided by the
                // delegate itself.
                _drawIcon(Colors.White, 1);

                // The text area begins 63 points in and 13 points down, and is 20 points shorter
                // than the bounds.
                var textRect = new CGRect(63, 13, Bounds.Width - 63, Bounds.Height - 20);
                var attributedTitle = AttributedTitle;

                // Vertical centring uses 1.333 times the measured height. With bounds 54 high the
                // rect is 34 high, so a 25-point line (33.3 scaled) starts at about y 13.3.
                var titleTextHeight = attributedTitle.Size.Height * 1.333f;

                // The clip is saved and restored so that it does not affect anything drawn after
                // the title.
                ctx.SaveState();
                ctx.ClipToRect(textRect);

                attributedTitle.DrawString(new CGPoint(CoreGraphics.RectangleFExtensions.GetMinX(textRect), CoreGraphics.RectangleFExtensions.GetMinY(textRect) + (textRect.Height - titleTextHeight) / 2));

                ctx.RestoreState();
            }
        }

        /// <summary>
        /// A charcoal pill that is always labelled End Workout, whatever its Title.
        /// </summary>
        private class EndWorkoutButton : Button
        {
            public EndWorkoutButton() : base(false, false)
            {
                SetPainter(_ => Draw(Colors.CharcoalLight), ControlState.Normal);
                SetPainter(_ => Draw(Colors.Grey), ControlState.MouseOver);
                SetPainter(_ => Draw(Colors.CharcoalDark), ControlState.Selected);
            }

            public override CGSize IntrinsicContentSize
            {
                // The fixed 125 by 36 size means the 18-point radius below gives fully round ends.
                get { return new CGSize(125, 36); }
            }

            private void Draw(NSColor color)
            {
                var ctx = ElneTia.Mac.PaintCode.Base.UIGraphics.GetCurrentContext();

                color.SetFill();

                PaintCode.Base.UIBezierPath.FromRoundedRect(Bounds, 18).Fill();

                // The text box starts 25 points in and 11 points down and is 20 high; the
                // paragraph style centres the caption horizontally in it.
                var textRect = new CGRect(25, 11, 125, 20);

                var titleText = "End Workout";
                var titleStyle = new PaintCode.Base.UIStringAttributes
                {
                    Font = PaintCode.Base.UIFont.FromName("SFUIDisplay-Regular", 14),
                    ForegroundColor = Colors.GreyLighter
                };

                titleStyle.ParagraphStyle = new AppKit.NSMutableParagraphStyle
                {
                    Alignment = PaintCode.Base.UITextAlignment.Center
                };

                var title = new Foundation.NSAttributedString(titleText, titleStyle);

                // Uses the same centring as ActionButton: the caption starts at y = 11 + (20 −
                // 1.333 × its height) / 2.
                var titleTextHeight = title.Size.Height * 1.333f;

                ctx.SaveState();
                ctx.ClipToRect(textRect);

                title.DrawString(new CGPoint(CoreGraphics.RectangleFExtensions.GetMinX(textRect), CoreGraphics.RectangleFExtensions.GetMinY(textRect) + (textRect.Height - titleTextHeight) / 2));

                ctx.RestoreState();
            }
        }
    }
}
