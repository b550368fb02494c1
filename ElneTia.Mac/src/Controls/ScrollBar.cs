/*
 * A custom-painted NSScroller that draws a background, a rounded slot and a rounded knob. The
 * colors and insets come from backing fields that subclasses fill in InitializeDefaults, which
 * every constructor calls. Setting a color or a slot inset redraws the whole bounds. Orientation
 * is worked out from the frame whenever it is set. Insets are written for a vertical bar and
 * applied with axes swapped for a horizontal one. Mouse enter and exit toggle a flag that picks
 * the knob color.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    public abstract class ScrollBar : NSScroller
    {
        /// <summary>
        /// Runs from the base constructor, so a subclass's field initializers have already run but
        /// its constructor body has not. That is why implementations write the protected fields
        /// directly.
        /// </summary>
        protected abstract void InitializeDefaults();

        public ScrollBar()
        {
            InitializeDefaults();
        }

        public ScrollBar(IntPtr handle) : base(handle)
        {
            InitializeDefaults();
        }

        public ScrollBar(CGRect frameRect) : base(frameRect)
        {
            InitializeDefaults();
        }

        protected CGColor _backgroundColor;

        public CGColor BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                SetNeedsDisplayInRect(Bounds);
            }
        }

        protected CGColor _slotColor;

        public CGColor SlotColor
        {
            get => _slotColor;
            set
            {
                _slotColor = value;
                SetNeedsDisplayInRect(Bounds);
            }
        }

        protected CGColor _knobColorNormal;

        public CGColor KnobColorNormal
        {
            get => _knobColorNormal;
            set
            {
                _knobColorNormal = value;
                SetNeedsDisplayInRect(Bounds);
            }
        }

        protected CGColor _knobColorActive;

        public CGColor KnobColorActive
        {
            get => _knobColorActive;
            set
            {
                _knobColorActive = value;
                SetNeedsDisplayInRect(Bounds);
            }
        }

        protected NSEdgeInsets _slotInsets;

        public NSEdgeInsets SlotInsets
        {
            get => _slotInsets;
            set
            {
                _slotInsets = value;
                SetNeedsDisplayInRect(Bounds);
            }
        }

        protected NSEdgeInsets _knobInsets;

        public NSEdgeInsets KnobInsets
        {
            get => _knobInsets;
            set
            {
                _knobInsets = value;
            }
        }

        /// <summary>
        /// Set in the Frame setter, where a square frame counts as vertical. It stays true until a
        /// frame is assigned.
        /// </summary>
        bool vertical = true;

        public override void DrawKnobSlot(CGRect slotRect, bool highlight)
        {
            var context = NSGraphicsContext.CurrentContext.GraphicsPort;

            // Fill the entire background
            context.SetFillColor(_backgroundColor);
            context.FillRect(slotRect);

            // Example: a vertical 15 by 100 slot with insets top 1, left 3, bottom 1, right 3
            // becomes x+3, y+1, 9 wide and 98 high. The horizontal branch swaps the axes, so Left
            // and Right shrink the height.
            if (vertical)
            {
                slotRect.X += _slotInsets.Left;
                slotRect.Y += _slotInsets.Top;
                slotRect.Width -= _slotInsets.Left + _slotInsets.Right;
                slotRect.Height -= _slotInsets.Top + _slotInsets.Bottom;
            }
            else
            {
                slotRect.Y += _slotInsets.Left;
                slotRect.X += _slotInsets.Top;
                slotRect.Height -= _slotInsets.Left + _slotInsets.Right;
                slotRect.Width -= _slotInsets.Top + _slotInsets.Bottom;
            }

            context.SetFillColor(_slotColor);
            // Using half the shorter side as the corner radius gives the slot fully rounded ends.
            var minRadius = Math.Min((float)slotRect.Width / 2, (float)slotRect.Height / 2);
            context.AddRoundedRectangle(slotRect, minRadius);
            context.FillPath();
        }

        bool active = false;

        public override void DrawKnob()
        {
            var context = NSGraphicsContext.CurrentContext.GraphicsPort;
            var knobRect = RectForPart(NSScrollerPart.Knob);

            if (vertical)
            {
                knobRect.X += _slotInsets.Left;
                knobRect.Width -= _slotInsets.Left + _slotInsets.Right;

                // Only the part of the top and bottom slot insets beyond one point is used to keep
                // the knob away from the ends. With the default inset of 1 both values are 0 and
                // the knob is not shifted.
                var topInset = (nfloat)Math.Max(_slotInsets.Top - 1, 0.0);
                var bottomInset = (nfloat)Math.Max(_slotInsets.Bottom - 1, 0.0);

                if (topInset > 0 || bottomInset > 0)
                {
                    // This is the knob's fraction of travel, 0 at the start and 1 at the end,
                    // scaled by the total inset. With insets 2 and 2, bounds 100 high and a
                    // 20-high knob at Y 40, the fraction is 0.5, the shift is 2 and Y moves by 2 -
                    // 2 = 0. At Y 0 the knob moves by +2, and at Y 80 by -2.
                    var shiftUpBy = (float)((knobRect.Bottom - knobRect.Height) / (Bounds.Height - knobRect.Height)) * (float)(topInset + bottomInset);
                    knobRect.Y += topInset - (nfloat)Math.Ceiling(shiftUpBy);
                }

                // Knob insets then shrink the knob inside the slot. With the defaults of 1 on the
                // left and right, it is one point narrower on each side.
                knobRect.X += _knobInsets.Left;
                knobRect.Y += _knobInsets.Top;
                knobRect.Width -= _knobInsets.Left + _knobInsets.Right;
                knobRect.Height -= _knobInsets.Top + _knobInsets.Bottom;
            }
            else
            {
                // Mirrors the vertical case: the slot's Left and Right insets act on Y and height,
                // and the surplus beyond one point shifts the knob along X.
                knobRect.Y += _slotInsets.Left;
                knobRect.Height -= _slotInsets.Left + _slotInsets.Right;
                var rightInset = (nfloat)Math.Max(_slotInsets.Left - 1, 0.0);
                var leftInset = (nfloat)Math.Max(_slotInsets.Right - 1, 0.0);

                if (rightInset > 0 || leftInset > 0)
                {
                    var offset = (float)((knobRect.Right - knobRect.Width) / (Bounds.Width - knobRect.Width)) * (float)(rightInset + leftInset);
                    knobRect.X += rightInset - (nfloat)Math.Ceiling(offset);
                }

                knobRect.Y += _knobInsets.Left;
                knobRect.X += _knobInsets.Top;
                knobRect.Height -= _knobInsets.Top + _knobInsets.Bottom;
                knobRect.Width -= _knobInsets.Left + _knobInsets.Right;
            }

            // active is set by MouseEntered and cleared by MouseExited, so hovering switches to
            // the active knob color.
            context.SetFillColor(active ? _knobColorActive : _knobColorNormal);

            var minRadius = Math.Min((float)knobRect.Width / 2, (float)knobRect.Height / 2);
            context.AddRoundedRectangle(knobRect, minRadius);
            context.FillPath();

            NeedsDisplay = true;
        }

        public override void MouseEntered(NSEvent theEvent)
        {
            base.MouseEntered(theEvent);
            active = true;
            // The whole bounds are invalidated, so the slot and knob repaint together with the new
            // knob color.
            SetNeedsDisplayInRect(Bounds);
        }

        public override void MouseExited(NSEvent theEvent)
        {
            base.MouseExited(theEvent);
            active = false;
            SetNeedsDisplayInRect(Bounds);
        }

        public override CGRect Frame
        {
            get => base.Frame;
            set
            {
                base.Frame = value;
                // Orientation is recomputed on every frame change, before the tracking area is
                // rebuilt for the new frame.
                vertical = value.Height >= value.Width;
                UpdateTrackingArea();
            }
        }

        NSTrackingArea trackingArea;

        /// <summary>
        /// Hands the current Frame to the CreateTrackingAreas extension. The Frame setter calls
        /// this on every change, and other code can call it directly.
        /// </summary>
        public void UpdateTrackingArea()
        {
            this.CreateTrackingAreas(Frame);
        }
    }
}
