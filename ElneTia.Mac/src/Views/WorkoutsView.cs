/*
 * Lays out the workouts screen with fixed constraints: a large title at the top left, a row of
 * refresh, filter and search controls on the right, a tab strip under the title, and a content
 * area filling everything below. The children are public properties created once, so other code
 * can fill and observe them. The 44-point side insets from ContentInsets are shared by the title,
 * the search box and the tab strip.
 */
using System;
using AppKit;
using CoreGraphics;
using ReactiveUI;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class WorkoutsView : View
    {
        /// <summary>
        /// Returns a new value on each read, with left and right of 44 and top and bottom of 0.
        /// </summary>
        public static NSEdgeInsets ContentInsets { get { return new NSEdgeInsets(0, 44, 0, 44); }}

        public TextBlock MainTitle { get; } = new TextBlock
        {
            StringValue = "WORKOUTS",
            FontSize = 48,
            FontFamily = "BebasNeueBold",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public WorkoutsSearchBox SearchBox { get; } = new WorkoutsSearchBox
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public WorkoutsFiltersControl FilterControl { get; } = new WorkoutsFiltersControl
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
            WantsLayer = true
        };

        public WorkoutsRefreshControl RefreshControl { get; } = new WorkoutsRefreshControl
        { 
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public View TabsContainer { get; } = new HorizontalStackView
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public View ContentContainer { get; } = new View
        {
            TranslatesAutoresizingMaskIntoConstraints = false,
            WantsLayer = true
        };

        public WorkoutsView()
        {
            AddSubview(MainTitle);
            AddSubview(SearchBox);
            AddSubview(RefreshControl);
            AddSubview(TabsContainer);
            AddSubview(ContentContainer);
            // Added last, so it is drawn above every sibling added before it, ContentContainer
            // included.
            AddSubview(FilterControl);

            AddConstraints(
                MainTitle.AtLeftOf(this, (float)ContentInsets.Left),
                MainTitle.AtTopOf(this, 26),
                MainTitle.AtRightOf(this, (float)ContentInsets.Right));

            // The top-right row is chained from the right: the search box sits 44 in from the edge
            // and is 180 wide, the filter is 16 to its left, and refresh is 16 left of the filter.
            // All three share the search box's top of 40.
            AddConstraints(
                SearchBox.AtTopOf(this, 40),
                SearchBox.AtRightOf(this, (float)ContentInsets.Right),
                SearchBox.Width().EqualTo(180),
                SearchBox.Height().EqualTo(24));

            AddConstraints(
                FilterControl.ToLeftOf(SearchBox, 16),
                FilterControl.WithSameTop(SearchBox),
                FilterControl.Width().EqualTo(70),
                FilterControl.Height().EqualTo(24));

            AddConstraints(
                RefreshControl.ToLeftOf(FilterControl, 16),
                RefreshControl.WithSameTop(FilterControl),
                RefreshControl.Height().EqualTo(24));

            AddConstraints(
                TabsContainer.AtLeftOf(this, (float)ContentInsets.Left),
                TabsContainer.Below(MainTitle, 0),
                TabsContainer.Right().LessThanOrEqualTo(0).RightOf(this).Minus((float)ContentInsets.Right),
                TabsContainer.Height().EqualTo(36));

            // The content area spans the full width without the side insets and takes all the
            // height below the 36-point tab strip.
            AddConstraints(
                ContentContainer.WithSameLeft(this),
                ContentContainer.Below(TabsContainer, 0),
                ContentContainer.WithSameRight(this),
                ContentContainer.WithSameBottom(this));
        }

        /// <summary>
        /// Adds no subviews or constraints; only the parameterless constructor builds the layout.
        /// </summary>
        public WorkoutsView(IntPtr ptr) : base(ptr) { }
    }
}
