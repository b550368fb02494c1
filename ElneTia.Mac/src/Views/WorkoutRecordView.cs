/*
 * Lays out the modal used to create or edit a workout. Header, sub header and content are stacked
 * with side margins from WorkoutView, and the dialog reports a fixed width of 955 through
 * IModalView. A thin gradient under the sub header appears only while Content reports it is
 * scrolled. The sub header's more-options dropdown closes whenever false is pushed into Shown or a
 * mouse-up reaches this view. Both subscriptions are registered with the view through
 * RegisterWith.
 */
using System;
using AppKit;
using CoreLocation;
using Newtonsoft.Json;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Services.Mac;
using ElneTia.Sparkle;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using Splat;
using ElneTia.Interfaces;
using ElneTia.Extensions;
using ElneTia.Shared.Services;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reactive.Subjects;
using ElneTia.Devices;
using System.Reactive.Disposables;
using Foundation;
using Action = System.Action;
using CoreAnimation;
using CoreGraphics;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Create/edit workout
    /// </summary>
	public class WorkoutRecordView : View, IModalView
	{
        /// <summary>
        /// Gets the header
        /// </summary>
        public WorkoutRecordViewHeader Header { get; } = new WorkoutRecordViewHeader { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Gets the sub header
        /// </summary>
        public WorkoutRecordViewSubHeader SubHeader { get; } = new WorkoutRecordViewSubHeader { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Gets the content
        /// </summary>
        public WorkoutRecordViewContent Content { get; } = new WorkoutRecordViewContent { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Gets a subject that emits true/false as the window containing this view is shown/hidden
        /// </summary>
        public Subject<bool> Shown { get; } = new Subject<bool>();

        /// <summary>
        /// Constructs a new WorkoutRecordView.
        /// </summary>
        public WorkoutRecordView()
        {
            // The shadow is a 12% black vertical gradient and starts hidden. It is added last so
            // it draws above Content.
            var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, UIColor.ColorWithAlpha(Colors.Black, 0.12f))) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(Header);
            AddSubview(SubHeader);
            AddSubview(Content);
            AddSubview(dropShadow);

            // Header
            this.AddConstraints(
                Header.AtLeftOf(this, WorkoutView.LeftMargin),
                Header.AtTopOf(this, WorkoutView.TopMargin),
                Header.AtRightOf(this, WorkoutView.RightMargin),
                Header.Height().EqualTo(80)
            );

            // Sub Header
            this.AddConstraints(
                SubHeader.AtLeftOf(this, WorkoutView.LeftMargin),
                SubHeader.Below(Header, 5),
                SubHeader.AtRightOf(this, WorkoutView.RightMargin),
                SubHeader.Height().EqualTo(82)
            );

            // Content
            this.AddConstraints(
                Content.AtLeftOf(this, WorkoutView.LeftMargin),
                Content.Below(SubHeader, 15),
                Content.AtRightOf(this, WorkoutView.RightMargin),
                Content.AtBottomOf(this, 30)
            );

            // The shadow spans the full view width, ignoring the side margins. It starts 1 point
            // above the sub header's bottom, so it covers the seam. It is 10 points tall.
            this.AddConstraints(
                dropShadow.WithSameLeft(this),
                dropShadow.Below(SubHeader, -1),
                dropShadow.WithSameRight(this),
                dropShadow.Height().EqualTo(10)
            );

            // DistinctUntilChanged drops repeated values, so Hidden is set only when the scrolled
            // state actually flips. The shadow is visible exactly while the content is scrolled.
            Content.Scrolled.DistinctUntilChanged().Subscribe(isScrolled =>
            {
                dropShadow.Hidden = !isScrolled;
            }).RegisterWith(this);

            // Only false, meaning the window is hidden, closes the dropdown. A value of true is
            // ignored.
            Shown.Subscribe(shown =>
            {
                if (!shown)
                {
                    SubHeader.MoreOptions.Close();
                }
            }).RegisterWith(this);
        }

        /// <summary>
        /// The desired width of the dialog
        /// </summary>
        public nfloat ModalWidth
        {
            get { return 955; }
        }

        /// <summary>
        /// Overridden to dismiss more options dropdown
        /// </summary>
        public override void MouseUp(NSEvent theEvent)
        {
            // The base handling runs first. After that, any mouse-up that reaches this view closes
            // the more-options dropdown.
            base.MouseUp(theEvent);
            SubHeader.MoreOptions.Close();
        }
	}
}
