/*
 * Presents a carousel of feature slides inside a translucent card with a heading, a row of dot
 * buttons and left/right arrows. The slides are built once from FeatureSlidesModel. Only the
 * current slide is kept as a subview of the slide pane, and the current index is read back from
 * that subview rather than stored. Changing slides hides the old one, swaps the pane's subview,
 * re-pins it, marks the matching dot as selected and fades the new slide in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Client.Desktop.Models;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using View = ElneTia.Mac.Controls.Base.View;

namespace ElneTia.Mac.Views {
    public class SyncGettingStartedView : View {
        private readonly HorizontalStackView _navStack = new HorizontalStackView(8) {TranslatesAutoresizingMaskIntoConstraints = false};
        private readonly View _slidePane = new View {TranslatesAutoresizingMaskIntoConstraints = false};
        /// <summary>
        /// Built once at construction; the dot buttons are created in the same order, so a dot's
        /// position in _navStack equals its slide's index.
        /// </summary>
        private readonly IList<SyncSlide> _slides = BuildSlides();

        public SyncGettingStartedView() {
            var cover = new View {BackgroundColor = Colors.White.ColorWithAlpha(0.1F), TranslatesAutoresizingMaskIntoConstraints = false};
            var heading = new TextBlock {FontSize = 48, FontFamily = "BebasNeueBold", StringValue = "Getting Started", TranslatesAutoresizingMaskIntoConstraints = false};
            var subHeading = new TextBlock {FontSize = 16, StringValue = "with ElneTia", TextColor = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false};
            var backward = new ArrowLeftButton {TranslatesAutoresizingMaskIntoConstraints = false};
            // Wraps backward: with 4 slides, index 0 goes to 3.
            backward.Activated += (s, e) => SetCurrentSlide(_slides[CurrentSlideIndex - 1 >= 0 ? CurrentSlideIndex - 1 : _slides.Count - 1]);
            var forward = new ArrowRightButton {TranslatesAutoresizingMaskIntoConstraints = false};
            // Wraps forward: with 4 slides, index 3 goes to 0.
            forward.Activated += (s, e) => SetCurrentSlide(_slides[CurrentSlideIndex + 1 < _slides.Count ? CurrentSlideIndex + 1 : 0]);

            // The dots must exist before the first SetCurrentSlide, because ActivateNavButton
            // indexes _navStack by slide index. An empty slide list makes First() throw.
            GenerateNavButtons();
            SetCurrentSlide(_slides.First(), false);

            AddSubview(cover);
            AddSubview(heading);
            AddSubview(subHeading);
            AddSubview(_navStack);
            AddSubview(_slidePane);
            AddSubview(backward);
            AddSubview(forward);

            // The card leaves 60-point margins left and right, where the arrows sit.
            this.AddConstraints(
                cover.AtLeftOf(this, 60),
                cover.WithSameTop(this),
                cover.AtRightOf(this, 60),
                cover.WithSameBottom(this)
            );

            this.AddConstraints(
                heading.AtLeftOf(cover, 40),
                heading.AtTopOf(cover, 28)
            );

            // A negative spacing pulls the subheading 10 points up toward the large heading.
            this.AddConstraints(
                subHeading.WithSameLeft(heading),
                subHeading.Below(heading, -10)
            );

            this.AddConstraints(
                _navStack.AtLeftOf(heading, 4),
                _navStack.Below(subHeading, 14)
            );

            // The slide pane overlaps the heading area. Each slide starts its own heading 130
            // points down, which clears the card title.
            this.AddConstraints(
                _slidePane.AtLeftOf(cover, 40),
                _slidePane.AtTopOf(cover, 40),
                _slidePane.AtRightOf(cover, 40),
                _slidePane.AtBottomOf(cover, 20)
            );

            this.AddConstraints(
                backward.ToLeftOf(cover, 15),
                backward.WithSameCenterY(cover),
                backward.Width().EqualTo(30),
                backward.Height().EqualTo(30)
            );

            this.AddConstraints(
                forward.AtRightOf(this, 15),
                forward.WithSameCenterY(cover),
                forward.Width().EqualTo(30),
                forward.Height().EqualTo(30)
            );
        }

        private void GenerateNavButtons() {
            foreach (var slide in _slides) {
                var current = slide;
                // current is copied into the loop so each button's handler selects its own slide.
                var button = new CircleButton(6);
                button.Activated += (s, e) => SetCurrentSlide(current);
                _navStack.AddSubview(button);
            }
        }

        /// <summary>
        /// Reads the slide shown in the pane. An empty pane (before the first slide is set) gives
        /// 0, and a subview not found in _slides gives -1.
        /// </summary>
        private int CurrentSlideIndex => _slidePane.Subviews.Any() ? _slides.IndexOf(_slidePane.Subviews[0] as SyncSlide) : 0;

        private void SetCurrentSlide(SyncSlide slide, bool animate = true) {
            // The range check skips Hide when the index is -1. On the first call the index is 0,
            // so slide 0, which is already hidden, is hidden again.
            if (CurrentSlideIndex >= 0 && CurrentSlideIndex < _slides.Count) {
                _slides[CurrentSlideIndex].Hide();    
            }
            slide.TranslatesAutoresizingMaskIntoConstraints = false;
            // Replacing the Subviews array removes the previous slide from the pane, and AppKit
            // drops its constraints with it, so new ones are added each time.
            _slidePane.Subviews = new NSView[] {slide};
            _slidePane.AddConstraints(slide.SameAs(_slidePane));
            // Runs after the swap so CurrentSlideIndex already refers to the new slide.
            ActivateNavButton();
            slide.Show(animate);
        }

        private void ActivateNavButton() {
            // Resets every dot first, so only the current one ends up Selected.
            foreach (var navButton in _navStack.Subviews.Select(x => x as Controls.Base.Button)) {
                navButton.ControlState = ControlState.Normal;
            }
            (_navStack.Subviews[CurrentSlideIndex] as Controls.Base.Button).ControlState = ControlState.Selected;
        }

        /// <summary>
        /// Each model item becomes one slide, with every "../" removed from its ImageUrl before it
        /// is used as the image path.
        /// </summary>
        private static SyncSlide[] BuildSlides() =>
            new FeatureSlidesModel().Items
                                    .Select(
                                        x =>
                                            new SyncSlide(x.Title, x.Description, x.ImageUrl.Replace("../", string.Empty), x.Points))
                                    .ToArray();
    }
}
