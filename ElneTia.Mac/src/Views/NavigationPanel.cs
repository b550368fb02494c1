/*
 * Hosts a vertical navigation stack and lets one minimized-ride view be attached to it or detached
 * from it. AddNavigationView must run before a non-null RideMinimizedView is assigned, because
 * attaching adds the view into NavigationView.
 */
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class NavigationPanel : View
    {
        public VerticalStackView NavigationView { get; private set; }

        private RideMinimizedView _rideMinimizedView;

        public RideMinimizedView RideMinimizedView
        {
            get { return _rideMinimizedView; }
            set
            {
                // Reassigning the same instance does nothing, so the view is not removed and
                // re-added for no reason.
                if (_rideMinimizedView == value) return;

                RemoveRideMinimizedView();

                if ((_rideMinimizedView = value) != null)
                {
                    AddRideMinimizedView(value);
                }
            }
        }

        internal void AddNavigationView(VerticalStackView navigationView)
        {
            AddSubview(navigationView);
            NavigationView = navigationView;
        }

        private void AddRideMinimizedView(RideMinimizedView view)
        {
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            NavigationView.AddSubview(view);
            AddConstraints(
                view.WithSameLeft(this),
                view.WithSameRight(this),
                view.Height().GreaterThanOrEqualTo(0).WidthOf(this));

            // Re-enters the property setter, which returns at once because the field already holds
            // view.
            RideMinimizedView = view;
        }

        private void RemoveRideMinimizedView()
        {
            _rideMinimizedView?.RemoveFromSuperview();
            _rideMinimizedView = null;
        }
    }
}
