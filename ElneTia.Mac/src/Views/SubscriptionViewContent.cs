/*
 * Switches the subscription content by state. A centred 228-point summary tile shares its spot
 * with a loading view, and below them a container holds at most one section. That section is the
 * account view when Authorized, the canceling view when Canceling, and nothing otherwise. Setting
 * State updates the tile's active flag and calls Update, which toggles tile and loading view and
 * replaces the container's children.
 */
using System.Linq;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class SubscriptionViewContent : View
    {
        public SubscriptionAccountView AccountView { get; } = new SubscriptionAccountView { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionCancelingView CancelingView { get; } = new SubscriptionCancelingView {TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionLoadingView LoadingView { get; } = new SubscriptionLoadingView { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionSummaryTile SummaryTile { get; } = new SubscriptionSummaryTile { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };

        SubscriptionViewModelState _state;

        /// <summary>
        /// Holds at most one section view at a time. Only Update adds or removes its children.
        /// </summary>
        readonly View _content = new View { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionViewContent()
        {
            AddSubview(LoadingView);
            AddSubview(SummaryTile);
            AddSubview(_content);

            AddConstraints
            (
                SummaryTile.AtTopOf(this, 30),
                SummaryTile.WithSameCenterX(this),
                SummaryTile.Width().EqualTo(228)
            );

            AddConstraints
            (
                LoadingView.WithSameCenterX(SummaryTile),
                LoadingView.WithSameCenterY(SummaryTile)
            );

            // The container sits 45 points under the tile with 20- and 15-point side insets. Its
            // bottom sets this view's height, so the shown section sizes the whole content.
            AddConstraints
            (
                _content.AtLeftOf(this, 20),
                _content.Below(SummaryTile, 45),
                _content.AtRightOf(this, 15),
                _content.WithSameBottom(this)
            );
        }

        public SubscriptionViewModelState State
        {
            get { return _state; }
            set
            {
                if (_state == value)
                    return;

                _state = value;
                // Authorized maps to true, Canceling to false, and every other state, including
                // Loading and Unauthorized, to null.
                SummaryTile.IsActiveSubscription = value == SubscriptionViewModelState.Authorized ? true : (value == SubscriptionViewModelState.Canceling ? false : (bool?) null);
                // A state outside these four cases, such as Changing, leaves the container and
                // loading view as they were. Only the tile's flag changes.
                switch (value)
                {
                    case SubscriptionViewModelState.Loading:
                    {
                        Update(null, true);
                        break;
                    }
                    case SubscriptionViewModelState.Authorized:
                    {
                        Update(AccountView);
                        break;
                    }
                    case SubscriptionViewModelState.Canceling:
                    {
                        Update(CancelingView);
                        break;
                    }
                    case SubscriptionViewModelState.Unauthorized:
                    {
                        Update(null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The tile is hidden exactly when loading, and the loading view is shown only then. Every
        /// existing child other than content is removed; then content is added and pinned to fill
        /// the container if it is not already there. A null content just empties the container.
        /// </summary>
        void Update(AppKit.NSView content, bool loading = false)
        {
            LoadingView.Hidden = !(SummaryTile.Hidden = loading);

            foreach (var view in _content.Subviews.Exclude(content))
                view.RemoveFromSuperview();

            if (content != null && !_content.Subviews.Contains(content))
            {
                _content.AddSubview(content);
                // The fill constraints are added to this view, which is an ancestor of both the
                // container and the section.
                AddConstraints(content.SameAs(_content));
            }
        }
    }
}
