/*
 * Shows workout details in a scrolling column: a plot, a zones-and-icons bar, an optional
 * ramp-test video block, a description and goals. The column is a document view pinned to the
 * scroll view's clip view at left, top and right. Its height therefore comes from the stacked
 * children, ending at the goals block's bottom. Ramp-test mode opens the video block to 350 points
 * and loads the instruction video. The description and goals flags toggle visibility and the
 * dividers between blocks, and scroll events drive the drop shadow.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Client.Utilities;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;
using static ElneTia.Mac.AdvancedFluentLayoutExtensions;

namespace ElneTia.Mac.Views
{
    public class WorkoutViewContent : DropShadowView
    {
        private NSLayoutConstraint _rampVideoHeightConstraint;
        private bool _isRampTest;
        private string _videoInstructionLink;
        private bool _hasDescription;
        private bool _hasGoals;

        private readonly ScrollView _scrollView = new ScrollView(hasVerticalScroller: false)
        {
            VerticalScroller = new ScrollBarLight { SlotInsets = new NSEdgeInsets((nfloat)10, (nfloat)3, (nfloat)20, (nfloat)3) },
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public WorkoutViewRampTestBlock RampTestVideoBlock { get; } = new WorkoutViewRampTestBlock("How To") { TranslatesAutoresizingMaskIntoConstraints = false };

        public WorkoutViewTextBlock DescriptionBlock { get; } = new WorkoutViewTextBlock("Description") { TranslatesAutoresizingMaskIntoConstraints = false };

        public WorkoutViewTextBlock GoalsBlock { get; } = new WorkoutViewTextBlock("Goals") { TranslatesAutoresizingMaskIntoConstraints = false };

        public WorkoutZonesAndIcons ZonesAndIcons { get; } = new WorkoutZonesAndIcons { BackgroundColor = Colors.GreyLighter, TranslatesAutoresizingMaskIntoConstraints = false };

        public WorkoutViewContent()
        {
            PlotView = new MacWorkoutDetailsPlotView { TranslatesAutoresizingMaskIntoConstraints = false };
            PlotView.CreateTrackingAreas(CGRect.Empty);

            // Starts at 0 so the video block takes no room until IsRampTest turns it on.
            _rampVideoHeightConstraint = RampTestVideoBlock.Height().EqualTo(0).ToLayoutConstraints().Single();

            // We need to set this to false, or NSScollView complains.
            var documentView = new Controls.Base.View { TranslatesAutoresizingMaskIntoConstraints = false };

            documentView.AddSubview(PlotView);
            documentView.AddSubview(ZonesAndIcons);
            documentView.AddSubview(RampTestVideoBlock);
            documentView.AddSubview(DescriptionBlock);
            documentView.AddSubview(GoalsBlock);

            // Top to bottom: the plot, 15 points from the top and 400 tall; then the zones bar at
            // a −30 offset from the plot; then the video block, description and goals, each below
            // the one before. The goals block's bottom sets the document height.
            documentView.AddConstraints(PlotView.WithSameLeft(documentView), PlotView.AtTopOf(documentView, 15), PlotView.WithSameRight(documentView), PlotView.Height().EqualTo(400));
            documentView.AddConstraints(ZonesAndIcons.WithSameLeft(documentView), ZonesAndIcons.Below(PlotView, -30), ZonesAndIcons.WithSameRight(documentView), ZonesAndIcons.Height().EqualTo(40));
            // The video block, description and goals stop 20 points short of the right edge,
            // unlike the plot and the zones bar.
            documentView.AddConstraints(RampTestVideoBlock.WithSameLeft(documentView), RampTestVideoBlock.Below(ZonesAndIcons), RampTestVideoBlock.WithSameRight(documentView).Minus(20));
            documentView.AddConstraint(_rampVideoHeightConstraint);
            documentView.AddConstraints(DescriptionBlock.WithSameLeft(documentView), DescriptionBlock.Below(RampTestVideoBlock), DescriptionBlock.AtRightOf(documentView, 20));
            documentView.AddConstraints(GoalsBlock.WithSameLeft(documentView), GoalsBlock.Below(DescriptionBlock), GoalsBlock.AtRightOf(documentView, 20), GoalsBlock.WithSameBottom(documentView));

            _scrollView.DocumentView = documentView;

            // Only left, top and right are pinned, so the column's width follows the clip view
            // while its height can exceed the clip view and scroll.
            _scrollView.AddConstraints(
                documentView.WithSameLeft(_scrollView.ContentView),
                documentView.WithSameTop(_scrollView.ContentView),
                documentView.WithSameRight(_scrollView.ContentView));

            AddSubview(_scrollView);

            AddConstraints(_scrollView.SameAs(this));

            // Only changes in the scrolled value reach ShowDropShadow.
            _scrollView.Scrolled
                       .DistinctUntilChanged()
                       .Subscribe(ShowDropShadow)
                       .RegisterWith(this);
        }

        public bool IsRampTest
        {
            get => _isRampTest;
            // Only a change from false to true opens the block to 350 points and loads the video
            // from VideoInstructionLink. Setting true again changes nothing more, and setting
            // false collapses the block to 0 without unloading. If IsRampTest is set before the
            // link, the first load uses the old link, and a differing new link then reloads.
            set
            {
                if (_isRampTest != value && value)
                {
                    _rampVideoHeightConstraint.Constant = 350;
                    RampTestVideoBlock.LoadYouTubeVideo(VideoInstructionLink);
                }
                else if (!value)
                {
                    _rampVideoHeightConstraint.Constant = 0;
                }

                RampTestVideoBlock.DrawsBorder = _isRampTest = value;
                NeedsDisplay = true;
            }
        }

        public string VideoInstructionLink
        {
            get => _videoInstructionLink;
            // Loads at once only in ramp-test mode and only when the value changes. Otherwise the
            // value is stored and used when IsRampTest turns on.
            set
            {
                if (IsRampTest && _videoInstructionLink != value)
                {
                    RampTestVideoBlock.LoadYouTubeVideo(value);
                }

                _videoInstructionLink = value;
            }
        }

        public MacWorkoutDetailsPlotView PlotView { get; }

        public bool HasDescription
        {
            get => _hasDescription;
            // Hiding keeps the block's constraints, so a hidden description still holds its place
            // in the column.
            set
            {
                _hasDescription = value;
                DescriptionBlock.Hidden = !_hasDescription;
                NeedsDisplay = true;
            }
        }

        public bool HasGoals
        {
            get => _hasGoals;
            set
            {
                // The description draws its divider only when goals follow it.
                DescriptionBlock.DrawsBorder = _hasGoals = value;
                GoalsBlock.Hidden = !_hasGoals;
                NeedsDisplay = true;
            }
        }

        public override void Layout()
        {
            base.Layout();

            // Asks the plot to invalidate after every layout pass, so its drawing keeps up with
            // size changes.
            PlotView.InvalidatePlot(false);
        }

        public void ScrollToTop()
        {
            _scrollView.ScrollToTop();
        }
    }
}
