/*
 * Holds the custom drawing and hover and focus state for an NSTextField that owns this handler.
 * The owning field forwards its mouse, focus, DrawRect and Layout calls here. The handler keeps
 * hover and focus flags and works out a ControlState from them, the field's Enabled flag and
 * Errored. DrawRect then paints with the painter registered for that state. The constructor turns
 * off the field's own border and focus ring, leaving painters responsible for the look.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls.Common
{
    internal class CommonTextFieldHandler
    {
        private readonly NSTextField _parent;

        private readonly ControlAwareValue<Action<CGRect>> _paintActions = new ControlAwareValue<Action<CGRect>>();

        // Mouse over and Activated are feeding into what state the handler things it is in
        // If you want to make certain the state is not affected by these two properties, set them yourself via the State property.
        // Errored takes precedence over all other states
        private bool _activated;

        private bool _mouseOver;
        private string _placeholderString;
        private NSFont _placeholderStringFont;
        private NSColor _placeholderStringColor;

        /// <summary>
        /// If set to true, this will force the error state on the TextField.
        /// <para>
        /// Error state is the most important state, and all other state attributts are ignored in lieu of this state.
        /// </para>
        /// </summary>
        public bool Errored { get; set; }

        /// <summary>
        /// Color to set the TextField's insertion point. If set to null, the default insertion point color will be used.
        /// </summary>
        public NSColor InsertionPointColor { get; set; } = Colors.Black;

        public CommonTextFieldHandler(NSTextField parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            _parent = parent;
            _parent.FocusRingType = NSFocusRingType.None;
            _parent.Bordered = false;
        }

        public string PlaceholderString
        {
            get
            {
                return _placeholderString;
            }

            set
            {
                _placeholderString = value;
                UpdatePlaceholderString();
            }
        }

        public NSFont PlaceholderStringFont
        {
            get
            {
                return _placeholderStringFont;
            }

            set
            {
                _placeholderStringFont = value;
                UpdatePlaceholderString();
            }
        }

        public NSColor PlaceholderStringColor
        {
            get
            {
                return _placeholderStringColor;
            }

            set
            {
                _placeholderStringColor = value;
                UpdatePlaceholderString();
            }
        }

        private void UpdatePlaceholderString()
        {
            var placeholderString = PlaceholderString ?? string.Empty;
            // Any of the three placeholder setters rebuilds the whole attributed string. Unset
            // parts fall back to empty text, this named font at size 19, and black.
            var placeholderStringFont = PlaceholderStringFont ?? UIFont.FromName("SFUIDisplay-Regular", 19);
            var placeholderStringColor = PlaceholderStringColor ?? Colors.Black;

            _parent.Cell.PlaceholderAttributedString = new NSAttributedString(placeholderString, placeholderStringFont, placeholderStringColor);
        }

        /// <summary>
        /// Determines which state the TextField is currently in.
        /// </summary>
        /// <value>Current <see cref="ControlState" /></value>
        public virtual ControlState ControlState
        {
            // States are checked in priority order: Disabled, Error, Selected (focused),
            // MouseOver, Background, Normal. Errored therefore overrides focus and hover, but not
            // a disabled field.
            get
            {
                if (!_parent.Enabled)
                {
                    return ControlState.Disabled;
                }

                if (Errored)
                {
                    return ControlState.Error;
                }

                if (_activated)
                {
                    return ControlState.Selected;
                }

                if (_mouseOver)
                {
                    return ControlState.MouseOver;
                }

                if (!_parent.Window.IsMainWindow)
                {
                    return ControlState.Background;
                }

                return ControlState.Normal;
            }

            set
            {
            }
        }

        public void SetPainter(Action<CGRect> paint, ControlState controlState = ControlState.Normal)
        {
            if (paint == null)
            {
                throw new ArgumentNullException(nameof(paint));
            }
            _paintActions[controlState] = paint;
            _parent.SetNeedsDisplayInRect(_parent.Bounds);
        }

        public void MouseEntered(NSEvent theEvent)
        {
            _mouseOver = true;

            // Entering triggers a redraw only if a MouseOver painter exists. Otherwise the
            // fallback painter is unchanged.
            if (_paintActions.HasValueFor(ControlState.MouseOver))
            {
                _parent.NeedsDisplay = true;
            }
        }

        public void MouseExited(NSEvent theEvent)
        {
            _mouseOver = false;
            // Leaving always redraws, because the field may be changing back from any
            // hover-specific painter.
            _parent.NeedsDisplay = true;
        }

        public void GainFocus()
        {
            _activated = true;

            if (_paintActions.HasValueFor(ControlState.Selected))
            {
                _parent.NeedsDisplay = true;
            }

            // The insertion point color is applied only when a color is set and the field is in a
            // window.
            if (InsertionPointColor == null || _parent.Window == null)
            {
                return;
            }

            var editor = (NSTextView)AppDelegate.MainWindowController.Window.FieldEditor(true, _parent);
            // The field editor is cast to NSTextView and the color is set only if it responds to
            // setInsertionPointColor:. A null editor is skipped.
            if (editor?.RespondsToSelector(new Selector(@"setInsertionPointColor:")) == true)
            {
                editor.InsertionPointColor = InsertionPointColor;
            }
        }

        public void LoseFocus()
        {
            _activated = false;
            _parent.NeedsDisplay = true;
        }

        public void DrawRect(CGRect dirtyRect)
        {
            CGContext context = NSGraphicsContext.CurrentContext.GraphicsPort;
            CGRect bounds = _parent.Bounds;
            var backgroundColorCg = _parent.BackgroundColor?.CGColor;
            if (backgroundColorCg != null)
            {
                context.SetFillColor(backgroundColorCg);
                context.FillRect(bounds);
            }

            Action<CGRect> paintAction = _paintActions[ControlState];
            if (paintAction != null)
            {
                UIGraphics.Context = context;
                paintAction(bounds);
                UIGraphics.Context = null;
            }
        }

        public void Layout()
        {
            // The tracking areas are rebuilt to the field's current bounds each time layout runs.
            CreateTrackingAreas(_parent.Bounds);
        }

        // A rect array of areas used to track where to enable hover states
        public void CreateTrackingAreas(params CGRect[] rects)
        {
            // All existing areas are removed first, so repeated calls replace the areas instead of
            // stacking them.
            foreach (NSTrackingArea trackingArea in _parent.TrackingAreas() ?? new NSTrackingArea[0])
            {
                _parent.RemoveTrackingArea(trackingArea);
            }
            foreach (CGRect areaCgRect in rects)
            {
                // Each area is owned by the field with ActiveAlways, so MouseEntered and
                // MouseExited reach the field even when its window is not key.
                _parent.AddTrackingArea(new NSTrackingArea(
                    areaCgRect,
                    NSTrackingAreaOptions.ActiveAlways | NSTrackingAreaOptions.MouseEnteredAndExited,
                    _parent,
                    null));
            }
        }
    }
}
