/*
 * An integer slider made of a thin bar and a round handle. The handle's center is a constraint
 * constant measured from the bar's left edge. Clicks and drags set Offset, which moves the handle
 * and converts the position to Value. Setting Value from code instead snaps the handle to the
 * value's position. A width change is flagged in the Frame setter so that Layout can reposition
 * the handle once the bar's new width is known. SetRange must give min below max first, since both
 * start at 0.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class SettingSlider : Button
    {
        /// <summary>
        /// The bar is inset by this radius on each side, so the 14-point handle's center can reach
        /// both bar ends.
        /// </summary>
        const float HandleRadius = 7;

        readonly View _bar = new View { BackgroundColor = Colors.GreyLighter, TranslatesAutoresizingMaskIntoConstraints = false };
        readonly SliderHandle _handle = new SliderHandle { TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// Offset of the handle's center from the bar's left edge, in points.
        /// </summary>
        NSLayoutConstraint _handlePosition;
        int _min;
        int _max;
        /// <summary>
        /// The public setter moves the handle. Changes made through Offset do not.
        /// </summary>
        public int Value { get { return _value; } set { SetValue(value, true); } }
        bool _widthChanged;
        int _value;

        public SettingSlider() : base()
        {
            SetPainter(delegate (CGRect r) { Draw(ControlState.Normal); }, ControlState.Normal);
            SetPainter(delegate (CGRect r) { Draw(ControlState.Selected); }, ControlState.Selected);
            SetPainter(delegate (CGRect r) { Draw(ControlState.MouseOver); }, ControlState.MouseOver);

            AddSubview(_bar);
            AddSubview(_handle);

            // The bar's height is Math.Ceiling(3.5), which is 4 points, and it is vertically
            // centered.
            this.AddConstraints(_bar.AtLeftOf(this, HandleRadius), _bar.WithSameCenterY(this), _bar.AtRightOf(this, HandleRadius), _bar.Height().EqualTo((int)Math.Ceiling(1.75 * 2)));
            // The handle's height is tied to its own width, making it a square.
            this.AddConstraints(_handle.WithSameCenterY(this), _handle.Width().EqualTo(HandleRadius * 2), _handle.Height().EqualTo(0).WidthOf(_handle));
            AddConstraint((_handlePosition = _handle.CenterX().EqualTo(0).LeftOf(_bar).ToLayoutConstraints().Single()));
        }

        public SettingSlider(int rangeMin, int rangeMax) : this()
        {
            SetRange(rangeMin, rangeMax);
        }

        /// <summary>
        /// Does not clamp the current Value or move the handle to fit the new range.
        /// </summary>
        public void SetRange(int min, int max)
        {
            if (min >= max)
                throw new InvalidOperationException("The range is invalid");

            _min = min;
            _max = max;
        }

        public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, HandleRadius * 2);

        /// <summary>
        /// Clamps, then maps linearly onto the bar's width. For example, with range 0 to 100 and a
        /// 200-point bar, a value of 25 gives 0.25 of the width, which is 50 points.
        /// </summary>
        private float PositionFromValue(float value)
        {
            value = value.Clamp(_min, _max);
            var percent = (float)(value - _min) / (_max - _min);
            return (float)Math.Round(_bar.Bounds.Width * (nfloat) percent, 0);
        }

        /// <summary>
        /// The inverse mapping, clamped and rounded. With the same range and bar, a position of 50
        /// gives 0 + 100 × 0.25, which is 25.
        /// </summary>
        private int ValueFromPosition(nfloat position)
        {
            var rangeWidth = (_max - _min) * (nfloat)(position / _bar.Bounds.Width);
            return (int)Math.Round((double)((nfloat)_min + rangeWidth).Clamp((nfloat)_min, (nfloat)_max), 0);
        }

        /// <summary>
        /// Only a changed frame is applied. A width change alone sets the flag that Layout
        /// consumes. On Yosemite, Layout runs immediately.
        /// </summary>
        public override CGRect Frame
        {
            get { return base.Frame; }
            set
            {
                var oldFrame = Frame;
                if (oldFrame != value)
                {
                    base.Frame = value;
                    if (oldFrame.Width != value.Width)
                    {
                        _widthChanged = true;
                    }
                    if (AppDelegate.IsYosemite)
                    {
                        Layout();
                    }
                }
            }
        }

        /// <summary>
        /// The first pass sizes the bar, and then the handle constant is recomputed from the new
        /// width. The second pass applies it.
        /// </summary>
        public override void Layout()
        {
            base.Layout();
            if (_widthChanged)
            {
                _widthChanged = false;
                _handlePosition.Constant = PositionFromValue(Value);
                base.Layout();
            }
        }

        /// <summary>
        /// The float is clamped, then cast to int, which truncates. For example, 3.7 becomes 3. A
        /// redraw and a property change happen only when the integer actually changes.
        /// </summary>
        void SetValue(float x, bool updatePosition = false)
        {
            int newValue = (int)x.Clamp(_min, _max);
            if (_value != newValue)
            {
                _value = newValue;
                if (updatePosition)
                {
                    UpdatePosition();
                }
                NeedsDisplay = true;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Clamped to the bar's extent, with changes under 0.0001 ignored. The handle stays at the
        /// exact pointer offset rather than snapping to the rounded value's position.
        /// </summary>
        float Offset
        {
            set
            {
                value = value.Clamp(0, (float)_bar.Bounds.Width);
                if (Math.Abs(_handlePosition.Constant - value) > 0.0001f)
                {
                    _handlePosition.Constant = value;
                    SetValue(ValueFromPosition(value));
                }
            }
            get { return (float)_handlePosition.Constant; }
        }

        void UpdatePosition()
        {
            _handlePosition.Constant = PositionFromValue(Value);
        }

        /// <summary>
        /// Grey when normal or disabled, and a darker charcoal when hovered, pressed or selected.
        /// </summary>
        class SliderHandle : Button
        {
            public SliderHandle() : base()
            {
                SetPainter(r => Shapes.DrawIconCircleClosed(Colors.Grey, r.Width), ControlState.Normal);
                SetPainter(r => Shapes.DrawIconCircleClosed(Colors.CharcoalLight, r.Width), ControlState.MouseOver);
                SetPainter(r => Shapes.DrawIconCircleClosed(Colors.CharcoalLight, r.Width), ControlState.Selected);
                SetPainter(r => Shapes.DrawIconCircleClosed(Colors.CharcoalLight, r.Width), ControlState.Pressed);
                SetPainter(r => Shapes.DrawIconCircleClosed(Colors.Grey, r.Width), ControlState.Disabled);
            }
        }

        public override bool Enabled
        {
            set
            {
                // Passes the state to the handle so it paints its disabled look.
                base.Enabled = value;
                _handle.Enabled = value;
            }
            get { return base.Enabled; }
        }

        void Draw(ControlState state)
        {
            // Painters only change the bar's color: darker while the mouse is over the slider, and
            // lighter otherwise.
            _bar.BackgroundColor = state == ControlState.MouseOver ? Colors.GreyLight : Colors.GreyLighter;
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            // Each drag event adds its horizontal delta to the current offset.
            if (Enabled && Math.Abs(theEvent.DeltaX) > 0)
                Offset += (float)theEvent.DeltaX;
        }

        public override void MouseDown(NSEvent theEvent)
        {
            if (Enabled)
                Offset = (float)ConvertPointFromView(theEvent.LocationInWindow, null).X - (float)_bar.Frame.X;
        }
    }
}
