/*
 * Builds a search field with a magnifier icon and a clear button that take turns at its right
 * edge: the icon shows while the text is empty, the clear button once there is text. The inner
 * input publishes a notification both on its Changed event and whenever code assigns StringValue,
 * so the clear button's own reset to an empty string also runs the toggle and brings the icon
 * back.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class AssignRideSearchBox: View
    {
        /// <summary>
        /// Starts hidden because the box starts with no text.
        /// </summary>
        public ClearInputButton ClearButton { get; } = new ClearInputButton {Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false};

        public AssignRideSearchInput SearchInput { get; } = new AssignRideSearchInput
        {
            PlaceholderString = "Search for your ride...",
            PlaceholderStringColor = Colors.Grey,
            PlaceholderStringFont = UIFont.FromName("SFUIDisplay-Regular", 15),
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public AssignRideSearchBox()
        {
            var icon = new PaintedView(r => Icons.DrawSearch(r, null, true), new CoreGraphics.CGSize(13, 13)) {TranslatesAutoresizingMaskIntoConstraints = false};

            AddSubview(icon);
            AddSubview(SearchInput);
            AddSubview(ClearButton);

            // The icon is shown exactly when the clear button is hidden, so only one of the two is
            // visible at a time.
            SearchInput.TextChanged.Subscribe(_ =>
            {
                ClearButton.Hidden = string.IsNullOrEmpty(SearchInput.StringValue);
                icon.Hidden = !ClearButton.Hidden;
            });

            ClearButton.Activated += (s, e) => SearchInput.StringValue = string.Empty;

            // The input is constrained to the box itself, while the icon and clear button are
            // pinned on top of its right side.
            this.AddConstraints(SearchInput.SameAs(this));
            this.AddConstraints(
                ClearButton.WithSameRight(this),
                ClearButton.AtTopOf(this, 9),
                ClearButton.AtBottomOf(this, 10),
                ClearButton.Height().EqualTo(13)
                );
            this.AddConstraints(
                icon.WithSameRight(this),
                icon.WithSameCenterY(this));
        }

        public class AssignRideSearchInput : TextInput
        {
            /// <summary>
            /// Backs TextChanged; each publish is a bare signal, so subscribers read StringValue
            /// for the current text.
            /// </summary>
            readonly Subject<Unit> _textChanged = new Subject<Unit>();
            public AssignRideSearchInput()
            {
                TextColor = Colors.Charcoal;
                InsertionPointColor = Colors.Charcoal;
                Font = UIFont.FromName("SFUIDisplay-Regular", 15);

                Changed += (s, e) => _textChanged.OnNext(Unit.Default);
            }

            public IObservable<Unit> TextChanged => _textChanged;

            public override string StringValue
            {
                get => base.StringValue;
                set
                {
                    base.StringValue = value;
                    _textChanged.OnNext(Unit.Default);
                }
            }
        }
    }
}
