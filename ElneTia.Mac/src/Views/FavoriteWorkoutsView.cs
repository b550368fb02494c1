/*
 * Shows the favourite-workouts area as three overlapping views: a list, a loading indicator and an
 * empty-state panel. The list and the panel start hidden and the loading view starts visible, so
 * switching between the three is left to whoever holds this view. A drop shadow over the top of
 * the list shows while the list is scrolled. Every layout pass reloads the list's data.
 * FavoritesEmptyView builds the panel from a star, a heading and a message in a 440-point column.
 */
using System;
using System.Reactive.Linq;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class FavoriteWorkoutsView : WorkoutsContentView
    {
        #region Properties
        /// <summary>
        /// Starts hidden, like EmptyView; LoadingView is the one visible at first.
        /// </summary>
        public WorkoutListView ListView { get; } = new WorkoutListView {Hidden=true, TranslatesAutoresizingMaskIntoConstraints = false};
        public FavoritesEmptyView EmptyView { get; } = new FavoritesEmptyView { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false};
        public LoadingView LoadingView { get; } = new LoadingView { TranslatesAutoresizingMaskIntoConstraints = false };    
        #endregion

        public FavoriteWorkoutsView()
        {
            var dropShadow = new PaintedView(r => r.DrawVerticalGradient(Colors.Black))
            {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // DistinctUntilChanged passes on only changes, so a run of identical scroll states
            // sets Hidden once.
            ListView.Scrolled.DistinctUntilChanged().Subscribe(isScrolled => dropShadow.Hidden = !isScrolled).RegisterWith(this);

            AddSubview(ListView);
            AddSubview(LoadingView);
            AddSubview(EmptyView);
            AddSubview(dropShadow);

            // The list is inset left and right by WorkoutsView.ContentInsets and from the top by
            // ContentTopPadding, and runs to the bottom edge.
            AddConstraints
            (
                ListView.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
                ListView.AtTopOf(this, ContentTopPadding),
                ListView.AtRightOf(this, (float)WorkoutsView.ContentInsets.Right),
                ListView.WithSameBottom(this)
            );

            // Centred on the list rather than the whole view, so the loading view sits in the
            // list's area below the top padding.
            AddConstraints
            (
                LoadingView.WithSameCenterX(ListView),
                LoadingView.WithSameCenterY(ListView)
            );

            // The empty view covers the whole view, padding included, and is added after the list
            // and loading view, so it draws over them.
            AddConstraints
            (
                EmptyView.SameAs(this, 0)
            );

            AddConstraints
            (
                dropShadow.WithSameLeft(this),
                dropShadow.AtTopOf(ListView, 0),
                dropShadow.WithSameRight(this),
                dropShadow.Height().EqualTo(10)
            );
        }

        /// <summary>
        /// The base layout runs first, then the list is reloaded. This happens whenever AppKit lays
        /// out this view, so every layout triggers a reload.
        /// </summary>
        public override void Layout()
        {
            base.Layout();

            ListView.List.ReloadData();
        }
    }

    public sealed class FavoritesEmptyView : View
    {
        public FavoritesEmptyView()
        {
            BackgroundColor = Colors.Charcoal;

            var icon = new PaintedView(r =>
            {
                Icons.DrawStar(r, null, true);
            }, 
            new CoreGraphics.CGSize(110, 110))
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var header = new TextBlock
            {
                Alignment = AppKit.NSTextAlignment.Center,
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 26,
                StringValue = "No Favorite Workouts",
                TextColor = Colors.GreyLighter,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var message = new TextBlock
            {
                Alignment = AppKit.NSTextAlignment.Center,
                StringValue = "This is one of those moments when it's okay to pick favorites, so go ahead and choose some favorites from the Workout list.",
                TextColor = Colors.GreyLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // The low horizontal resistance lets the message give way, so it does not push the
            // stack past its 440-point width.
            message.SetContentCompressionResistancePriority(50, AppKit.NSLayoutConstraintOrientation.Horizontal);

            // When IsYosemite is true, the message also gets an explicit wrap width equal to the
            // stack's 440 points.
            if (AppDelegate.IsYosemite)
            {
                message.PreferredMaxLayoutWidth = 440;
            }

            var stack = new VerticalStackView(10)
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            stack.AddSubviews(icon, header, message);

            AddSubview(stack);

            // The column is fixed at 440 points wide and centred both ways.
            AddConstraints(
                stack.WithSameCenterX(this),
                stack.WithSameCenterY(this),
                stack.Width().EqualTo(440)
            );
        }
    }
}
