/*
 * Lays out the main window: a fixed 210-point navigation panel on the left, the content area
 * filling the rest, and two banners (no-internet warning and update notice) that slide down from
 * above the top edge. Each banner's bottom is tied to this view's top by a kept constraint. A
 * constant of 0 leaves the banner fully above the edge, and a constant equal to its height brings
 * it into view. The two Show properties read each other, so when both banners are visible the
 * warning sits on top and the update banner is pushed below it.
 */
using System.Linq;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class MainContentView : View
    {
        private readonly NavigationPanel _navigationPanel = new NavigationPanel {BackgroundColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true};
        private readonly NoInternetWarningView _noInternetWarning = new NoInternetWarningView {Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true};
        /// <summary>
        /// Bottom of the warning = top of this view + Constant. The setter moves it between 0 and
        /// the warning's height.
        /// </summary>
        private readonly NSLayoutConstraint _noInternetWarningConstraint;
        private readonly ElectronUpdateView _electronUpdate = new ElectronUpdateView { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true };
        /// <summary>
        /// Same arrangement as the warning constraint, but when the warning is also showing, its
        /// Constant also includes the warning's height.
        /// </summary>
        private readonly NSLayoutConstraint _electronUpdateConstraint;

        public View ContentView { get; } = new View { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true };
        public VerticalStackView NavigationView { get; } = new VerticalStackView(0) { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true };
        public NavigationMenuView NavMenu { get; } = new NavigationMenuView { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true };

        public MainContentView() {
            // Order sets drawing order: the banners come last so they draw over both the panel and
            // the content while sliding in.
            AddSubview(ContentView);
            AddSubview(_navigationPanel);
            AddSubview(_electronUpdate);
            AddSubview(_noInternetWarning);

            _navigationPanel.AddNavigationView(NavigationView);
            _navigationPanel.AddSubview(NavMenu);

            // The stack of navigation items starts 30 points below the panel's top.
            _navigationPanel.AddConstraints(
                NavigationView.AtTopOf(_navigationPanel, 30),
                NavigationView.WithSameLeft(_navigationPanel),
                NavigationView.WithSameRight(_navigationPanel));

            // The 150-point menu is pinned to the panel's bottom and must agree with the three
            // 50-point rows inside NavigationMenuView, or the constraints conflict.
            _navigationPanel.AddConstraints(
                NavMenu.WithSameLeft(_navigationPanel),
                NavMenu.WithSameRight(_navigationPanel),
                NavMenu.WithSameBottom(_navigationPanel),
                NavMenu.Height().EqualTo(150));

            this.AddConstraints(
                _noInternetWarning.WithSameLeft(this),
                _noInternetWarning.WithSameRight(this));
            // Single() relies on the helper producing exactly one constraint for this expression.
            // It is kept so the setters can animate it.
            AddConstraint(_noInternetWarningConstraint = _noInternetWarning.Bottom().EqualTo(0).TopOf(this).ToLayoutConstraints().Single());

            this.AddConstraints(
                _electronUpdate.WithSameLeft(this),
                _electronUpdate.WithSameRight(this));
            AddConstraint(_electronUpdateConstraint = _electronUpdate.Bottom().EqualTo(0).TopOf(this).ToLayoutConstraints().Single());

            this.AddConstraints(
                _navigationPanel.WithSameTop(this),
                _navigationPanel.WithSameLeft(this),
                _navigationPanel.WithSameBottom(this),
                _navigationPanel.Width().EqualTo(210));

            // The content area shares the panel's top, so the banners overlay it rather than
            // pushing it down.
            this.AddConstraints(
                ContentView.ToRightOf(_navigationPanel),
                ContentView.WithSameTop(_navigationPanel),
                ContentView.WithSameRight(this),
                ContentView.WithSameBottom(this));
        }

        /// <summary>
        /// Setting the current value again does nothing. Showing unhides the banner first and then
        /// slides it in. Hiding slides it out and sets Hidden only in the completion callback, so
        /// it stays visible while it moves. Both take 0.1 seconds.
        /// </summary>
        public bool ShowNoInternetWarning {
            get => !_noInternetWarning.Hidden;
            set {
                // Hidden != value is true exactly when the banner is already in the requested
                // state: shown and true, or hidden and false.
                if (_noInternetWarning.Hidden != value) { return; }
                if (value) {
                    _noInternetWarning.Hidden = false;
                    this.RunDisposableAnimation(
                        context => {
                            context.Duration = 0.1f;
                            _noInternetWarningConstraint.Animator.Constant = _noInternetWarning.Frame.Height;
                            if (ShowElectronUpdateView) {
                                // Example: warning 20 points tall, update banner 24: the update
                                // constant becomes 44, putting its bottom 44 points below the top,
                                // directly under the warning.
                                _electronUpdateConstraint.Animator.Constant = _electronUpdate.Frame.Height + _noInternetWarning.Frame.Height;
                            }
                        });
                } else {
                    this.RunDisposableAnimation(
                        context => {
                            context.Duration = 0.1f;
                            _noInternetWarningConstraint.Animator.Constant = 0;
                            if (ShowElectronUpdateView) {
                                // The warning is leaving, so the update banner moves back up to
                                // its own height alone.
                                _electronUpdateConstraint.Animator.Constant = _electronUpdate.Frame.Height;
                            }
                        },
                        () => {
                            _noInternetWarning.Hidden = true;
                        });
                }
            }
        }

        /// <summary>
        /// Works like ShowNoInternetWarning, but its position always adds the warning's height
        /// while the warning is shown, keeping the update banner below it.
        /// </summary>
        public bool ShowElectronUpdateView {
            get => !_electronUpdate.Hidden;
            set {
                if (_electronUpdate.Hidden != value) { return; }
                if (value) {
                    _electronUpdate.Hidden = false;
                    this.RunDisposableAnimation(
                        context => {
                            context.Duration = 0.1f;
                            _electronUpdateConstraint.Animator.Constant = _electronUpdate.Frame.Height + (ShowNoInternetWarning ? _noInternetWarning.Frame.Height : 0);
                        });
                } else {
                    this.RunDisposableAnimation(
                        context => {
                            context.Duration = 0.1f;
                            // Hiding slides the update banner back behind the warning (or above
                            // the top edge if there is no warning) before it is hidden.
                            _electronUpdateConstraint.Animator.Constant = ShowNoInternetWarning ? _noInternetWarning.Frame.Height : 0;
                        },
                        () => {
                            _electronUpdate.Hidden = true;
                        });
                }
            }
        }

        /// <summary>
        /// Passes through to the navigation panel, which holds the actual view.
        /// </summary>
        public RideMinimizedView RideMinimizedView {
            get => _navigationPanel.RideMinimizedView;
            set => _navigationPanel.RideMinimizedView = value;
        }
    }
}
