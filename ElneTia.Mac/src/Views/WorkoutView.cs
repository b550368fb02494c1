/*
 * Lays out the modal workout detail. A header 80 points tall sits at the top, a 71-point
 * sub-header 5 points below it, and the content fills the rest down to 30 points above the bottom,
 * all with 60-point left and 30-point right margins. A faint shadow at the seam under the
 * sub-header follows Content.ShowDropShadow. Every value pushed into Shown redraws the plot, and a
 * false value also pauses the ramp test video.
 */
using System;
using System.Reactive.Subjects;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class WorkoutView : View, IModalView
    {
        #region Properties
        /// <summary>
        /// A Subject, so the owner reports visibility by calling OnNext with true or false.
        /// </summary>
        public Subject<bool> Shown { get; } = new Subject<bool>();
        public static readonly float LeftMargin = 60f;
        public WorkoutViewHeader Header { get; } = new WorkoutViewHeader { TranslatesAutoresizingMaskIntoConstraints = false};
        public static readonly float TopMargin = 30f;
        public WorkoutViewSubHeader SubHeader { get; } = new WorkoutViewSubHeader { TranslatesAutoresizingMaskIntoConstraints = false };
        public static readonly float RightMargin = 30f;
        public WorkoutViewContent Content { get; } = new WorkoutViewContent { TranslatesAutoresizingMaskIntoConstraints = false };
        public nfloat ModalWidth => 1000;
        #endregion

        public WorkoutView()
        {
            // Black at 12% alpha gives a much lighter shadow than the solid black used on the dark
            // screens.
            var dropShadow = new PaintedView(r => r.DrawVerticalGradient(Colors.Black.ColorWithAlpha(0.12f)))
            {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            AddSubview(Header);
            AddSubview(SubHeader);
            AddSubview(Content);
            AddSubview(dropShadow);

            AddConstraints
            (
                Header.AtLeftOf(this, LeftMargin),
                Header.AtTopOf(this, TopMargin),
                Header.AtRightOf(this, RightMargin),
                Header.Height().EqualTo(80)
            );

            AddConstraints
            (
                SubHeader.AtLeftOf(this, LeftMargin),
                SubHeader.Below(Header, 5),
                SubHeader.AtRightOf(this, RightMargin),
                SubHeader.Height().EqualTo(71)
            );

            AddConstraints
            (
                Content.AtLeftOf(this, LeftMargin),
                Content.Below(SubHeader, 0),
                Content.AtRightOf(this, RightMargin),
                Content.AtBottomOf(this, 30)
            );

            // The -1 offset starts the shadow one point above the sub-header's bottom edge, so it
            // overlaps the seam.
            AddConstraints
            (
                dropShadow.WithSameLeft(this),
                dropShadow.Below(SubHeader, -1),
                dropShadow.WithSameRight(this),
                dropShadow.Height().EqualTo(10)
            );

            Content.ShowDropShadow.Subscribe(isScrolled => dropShadow.Hidden = !isScrolled).RegisterWith(this);

            Shown.Subscribe(shown =>
            {
                // The plot is invalidated for true and false values alike.
                Content.PlotView.InvalidatePlot(false);

                if (!shown)
                {
                    // The null-conditional call does nothing when there is no ramp test video
                    // block.
                    Content.RampTestVideoBlock?.PauseVideo();
                }
            }).RegisterWith(this);
        }
    }
}
