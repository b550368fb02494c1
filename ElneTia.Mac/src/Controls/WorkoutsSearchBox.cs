/*
 * A dark search field made of a magnifier icon, a borderless text input and a clear button that
 * appears only while the input holds text. The input feeds both typed edits and programmatic
 * StringValue assignments into one TextChanged stream, and the box subscribes to that stream to
 * toggle the clear button. Pressing the clear button empties the input through StringValue. That
 * publishes a change, which hides the button again.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using ReactiveUI;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class WorkoutsSearchBox : View
    {
        public WorkoutsSearchInput Input { get; } = new WorkoutsSearchInput
        {
            PlaceholderString = "Search",
            PlaceholderStringColor = Colors.Grey,
            PlaceholderStringFont = UIFont.FromName("SFUIDisplay-Regular", 12f),
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public class WorkoutsSearchInput : TextInput
        {
            /// <summary>
            /// Backs TextChanged. It carries no value, only the signal that the text may have
            /// changed, so subscribers read StringValue themselves.
            /// </summary>
            readonly Subject<Unit> _textChanged = new Subject<Unit>();

            public WorkoutsSearchInput()
            {
                BackgroundColor = NSColor.Clear;
                Font = UIFont.FromName("SFUIDisplay-Regular", 14f);
                // ReSharper disable once SuspiciousTypeConversion.Global
                InsertionPointColor = TextColor = Colors.White;

                Changed += (s, e) => _textChanged.OnNext(Unit.Default);
            }

            public IObservable<Unit> TextChanged => _textChanged;

            public override string StringValue
            {
                get => base.StringValue;
                set
                {
                    base.StringValue = value;
                    // Publishing here as well covers text set by code, including by the clear
                    // button, and not only edits that raise Changed.
                    _textChanged.OnNext(Unit.Default);
                }
            }

            /// <summary>
            /// This empty override and the two below suppress the base input's own painting in the
            /// normal, hover and active states, so the box's black background shows through the
            /// clear input background.
            /// </summary>
            protected override void Draw(CGRect bounds)
            {
            }

            protected override void DrawHover(CGRect bounds)
            {
            }

            protected override void DrawActive(CGRect bounds)
            {
            }
        }

        class ClearInputButton : Button
        {
            public ClearInputButton() : base(false, false)
            {
                SetPainter(_ => Icons.DrawIconClose(Colors.Grey, new CGPoint(7f, 7f)),
                           ControlState.Normal);

                SetPainter(_ => Icons.DrawIconClose(Colors.GreyLight, new CGPoint(7f, 7f)), ControlState.MouseOver);
            }
        }

        public WorkoutsSearchBox()
        {
            BackgroundColor = Colors.Black;

            var image = new PaintedView(
                r => Icons.DrawSearch(r),
                new CGSize(13, 13))
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var clearButton = new ClearInputButton
            {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            clearButton.Activated += (s, e) => Input.StringValue = string.Empty;
            // The button is hidden while the text is null or empty. It starts hidden to match an
            // input that begins empty.
            Input.TextChanged.Subscribe(_ => clearButton.Hidden = string.IsNullOrEmpty (Input.StringValue));

            AddSubview(image);
            AddSubview(Input);

            AddSubview(clearButton);

            AddConstraints(
                image.AtLeftOf(this, 6f),
                image.WithSameCenterY(this)
            );

            // The clear button spans the full height at the right edge and stays square, because
            // its width is tied to its own height.
            AddConstraints(
                clearButton.WithSameRight(this),
                clearButton.WithSameTop(this),
                clearButton.WithSameBottom(this),
                clearButton.Width().EqualTo(0)
                .HeightOf(clearButton)
            );


            // The input fills the space between the icon and the clear button, starting 6 points
            // after the icon, and is inset 2 points at the top and bottom.
            AddConstraints(
                Input.ToRightOf(image, 6),
                Input.AtTopOf(this, 2),
                Input.ToLeftOf(clearButton, 0),
                Input.AtBottomOf(this, 2)
            );
        }
    }
}
