/*
 * Builds a tab strip whose buttons are created from the generic button type T, with a content area
 * below that shows one tab's view at a time. Add registers a title, a button and a view factory.
 * The first registered tab is selected automatically, and clicking any button selects its tab.
 * Selecting detaches the previous view, resets its button to Normal, marks the new button
 * Selected, and pins the new view into the content area using the given insets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AppKit;

using CoreGraphics;

using ElneTia.Client.Services.Collections;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    /// <summary>
    /// Pairs a tab button with a factory for its content view. Both are required, and a null for
    /// either throws on construction.
    /// </summary>
    public class TabRegistration
    {
        private readonly Func<NSView> _func;
        private NSView _item;

        public TabRegistration(Button button, Func<NSView> func)
        {
            if (button == null) throw new ArgumentNullException("button");
            if (func == null) throw new ArgumentNullException("func");

            Button = button;
            _func = func;
        }

        public Button Button { get; }

        /// <summary>
        /// The factory is invoked on first access and its result cached for later calls. A null
        /// result is not cached, so the factory runs again next time.
        /// </summary>
        public NSView View => _item ?? (_item = _func.Invoke());
    }

    public class TabControl<T> : View
        where T : Button, new()
    {
        private readonly NSEdgeInsets _contentInsets;
        private readonly HorizontalStackView _tabs = new HorizontalStackView { TranslatesAutoresizingMaskIntoConstraints = false };

        private readonly View _content = new View { TranslatesAutoresizingMaskIntoConstraints = false };
        private TabRegistration _activeRegistration;
        /// <summary>
        /// Keyed by tab title, so titles must be unique. The ordered dictionary keeps tabs in the
        /// order they were added.
        /// </summary>
        private readonly IDictionary<string, TabRegistration> Registrations = new OrderedDictionary<string, TabRegistration>();

        public TabControl(NSEdgeInsets contentInsets = default(NSEdgeInsets))
        {
            _contentInsets = contentInsets;

            // The tray paints a 1-point horizontal line along its last row of height, across its
            // full width, beneath the buttons.
            TabTray = new PaintedView(r =>
            {
                Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width);
            })
            { TranslatesAutoresizingMaskIntoConstraints = false };
            TabTray.AddSubview(_tabs);
            TabTray.AddConstraints(
                _tabs.WithSameLeft(TabTray),
                _tabs.WithSameTop(TabTray),
                _tabs.AtBottomOf(TabTray, 1)
            );

            AddSubview(TabTray);
            AddSubview(_content);
            AddConstraints(
                TabTray.WithSameLeft(this),
                TabTray.WithSameTop(this),
                TabTray.WithSameRight(this)
            );

            // The content area starts directly under the button row, with zero gap, and fills the
            // rest of the control's width and height.
            AddConstraints(
                _content.WithSameLeft(this),
                _content.Below(_tabs, 0),
                _content.WithSameRight(this),
                _content.WithSameBottom(this)
            );
        }

        public View TabTray { get; }

        /// <summary>
        /// Wraps an existing view in a factory that always returns that same instance.
        /// </summary>
        public void Add(string title, NSView view)
        {
            Add(title, () => view);
        }

        /// <summary>
        /// Creates a button of type T titled with the tab name and wires its Activated event to
        /// select this tab. The view factory is not run until the tab is first selected.
        /// </summary>
        public void Add(string title, Func<NSView> func)
        {
            // A title already registered is ignored silently; the earlier button and factory stay
            // in place.
            if (Registrations.ContainsKey(title))
                return;

            var button = new T
            {
                Title = title
            };
            var registration = new TabRegistration(button, func);

            registration.Button.Activated += (s, e) => Select(registration);

            Registrations.Add(title, registration);
            _tabs.AddSubview(registration.Button);

            // Only when this is the first T button in the row is it selected automatically, so the
            // control never starts with an empty content area once a tab exists.
            if (_tabs.Subviews.OfType<T>().Count() == 1)
                Select(registration);
        }

        /// <summary>
        /// Unknown titles are ignored rather than throwing.
        /// </summary>
        public void Select(string title)
        {
            var registration = Registrations.ContainsKey(title) ? Registrations[title] : null;

            if (registration != null)
                Select(registration);
        }

        /// <summary>
        /// Does nothing if the tab is already active, which avoids adding the same view and its
        /// constraints twice.
        /// </summary>
        private void Select(TabRegistration registration)
        {
            if (_activeRegistration == registration)
                return;

            // The old view is removed before the new one is added, so at most one tab view is in
            // the content area at a time.
            if (_activeRegistration != null)
            {
                _activeRegistration?.View.RemoveFromSuperview();
                _activeRegistration.Button.ControlState = ControlState.Normal;
            }

            _activeRegistration = registration;
            registration.Button.ControlState = ControlState.Selected;

            var registrationView = registration.View;
            // Auto Layout positions the view here, so its autoresizing mask must not generate
            // conflicting constraints.
            registrationView.TranslatesAutoresizingMaskIntoConstraints = false;
            _content.AddSubview(registrationView);

            // Pins all four edges to the content area, inset by the values given to the
            // constructor. For example, Left 10 places the view 10 points in from the left edge.
            _content.AddConstraints(
                registrationView.AtLeftOf(_content, (float) _contentInsets.Left),
                registrationView.AtTopOf(_content, (float) _contentInsets.Top),
                registrationView.AtRightOf(_content, (float) _contentInsets.Right),
                registrationView.AtBottomOf(_content, (float) _contentInsets.Bottom)
            );
        }
    }
}
