/*
 * Hosts the subscription modal: a fixed-height header, a scrolling content area and a footer,
 * inset from the view's edges. While the state is Changing, a full-size change-plan view is laid
 * on top. Setting State passes it to the content, which swaps its own sections, then Update either
 * adds the change view or removes it and sets which footer button shows. NextBillingDateFormatted
 * fans one value out to the summary tile and the canceling view.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using Foundation;
using ElneTia.Client.Desktop.ViewModels;

using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class SubscriptionView : View, IModalView
    {
        public SubscriptionChangeView ChangeView { get; } = new SubscriptionChangeView { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionViewContent Content { get; } = new SubscriptionViewContent { BackgroundColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionViewHeader Header { get; } = new SubscriptionViewHeader { BackgroundColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionViewFooter Footer { get; } = new SubscriptionViewFooter { BackgroundColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };

        public Subject<bool> Shown { get; } = new Subject<bool>();

        public SubscriptionView()
        {
            CapturesMouse = true;

            var scrollView = new ScrollView(false)
            {
                DocumentView = Content,
                VerticalScroller = new ScrollBarLight(),
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // Content is pinned to the clip view at left, top and right only. Its height comes
            // from its own subviews, so it can grow taller than the visible area and scroll.
            scrollView.AddConstraints
            (
                Content.WithSameLeft(scrollView.ContentView),
                Content.WithSameTop(scrollView.ContentView),
                Content.WithSameRight(scrollView.ContentView)
            );

            AddSubview(Header);
            AddSubview(scrollView);
            AddSubview(Footer);

            // The header is inset 60 points on the left, 30 at the top and 30 on the right, with
            // an 80-point height. The content and footer below reuse its left and right edges.
            AddConstraints
            (
                Header.AtLeftOf(this, 60),
                Header.AtTopOf(this, 30),
                Header.AtRightOf(this, 30),
                Header.Height().EqualTo(80)
            );

            AddConstraints
            (
                Content.WithSameLeft(Header),
                Content.Below(Header, 30),
                Content.WithSameRight(Header)
            );

            // The footer sits directly under the scroll view and 30 points above this view's
            // bottom, so the scroll view takes whatever height is left between header and footer.
            AddConstraints
            (
                Footer.WithSameLeft(Header),
                Footer.Below(scrollView),
                Footer.WithSameRight(Header),
                Footer.AtBottomOf(this, 30)
            );
        }

        /// <summary>
        /// This constructor serves creation from an existing native handle and skips all subview
        /// and constraint setup.
        /// </summary>
        public SubscriptionView(IntPtr ptr) : base(ptr) { }

        /// <summary>
        /// The width, in points, that this view reports through IModalView.
        /// </summary>
        public nfloat ModalWidth => 537;

        public string NextBillingDateFormatted
        {
            get { return Content.SummaryTile.NextBillingDateFormatted; }
            // One value goes to both the summary tile and the canceling view, and the getter reads
            // it back from the tile only.
            set { Content.CancelingView.NextBillingDateFormatted = Content.SummaryTile.NextBillingDateFormatted = value; }
        }

        public SubscriptionViewModelState State
        {
            get { return Content.State; }
            // Update runs only when the state actually changes.
            set { if (Content.State == value) return; else Content.State = value; Update(); }
        }

        /// <summary>
        /// In Changing, the change view is added once, filling this view, and a repeat call returns
        /// early. Every other state removes it, which does nothing when it is not attached, and
        /// then refreshes the footer. Entering Changing leaves the footer as it was beneath the
        /// overlay.
        /// </summary>
        void Update()
        {
            switch (State)
            {
                case SubscriptionViewModelState.Changing:
                {
                    if (Subviews.Contains(ChangeView))
                        return;

                    AddSubview(ChangeView);
                    AddConstraints(ChangeView.SameAs(this));
                    return;
                }
                default:
                {
                    ChangeView.RemoveFromSuperview();
                    UpdateFooter();
                    return;
                }
            }
        }

        void UpdateFooter()
        {
            switch (State)
            {
                case SubscriptionViewModelState.Authorized:
                {
                    // The inner assignment runs first. Here Continue is hidden and Cancel shown,
                    // the reverse of the Canceling case below, and every other state hides both.
                    Footer.CancelSubscriptionButton.Hidden = !(Footer.ContinueSubscriptionButton.Hidden = true);
                    break;
                }
                case SubscriptionViewModelState.Canceling:
                {
                    Footer.CancelSubscriptionButton.Hidden = !(Footer.ContinueSubscriptionButton.Hidden = false);
                    break;
                }
                default:
                {
                    Footer.CancelSubscriptionButton.Hidden = Footer.ContinueSubscriptionButton.Hidden = true;
                    break;
                }
            }
        }
    }
}
