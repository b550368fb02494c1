/*
 * Draws one annotation row in a calendar: a 4-point coloured strip on the left, a title beside it,
 * and a background that switches to a hover colour while the mouse is inside. The strip colour
 * comes from AnnotationColors, chosen by StyleIndex. Hover works through tracking areas built from
 * VisibleRects. The constructor builds them with a single empty rect, and they are rebuilt each
 * time VisibleRects is assigned. MouseEntered and MouseExited only set MouseOver, and that setter
 * does the recolouring and redraw.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.DebuggingTools;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Hover state lives in _mouseOver; every visual change on hover goes through the MouseOver
    /// setter.
    /// </summary>
    public class AnnotationItemView : View, IHoverable
    {
        private bool _mouseOver;
        /// <summary>
        /// Starts blue and keeps that colour until StyleIndex is set to a value other than 0.
        /// </summary>
        private readonly View _colorTab = new View { BackgroundColor = NSColor.Blue, TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// Placeholder title shown until Title is assigned.
        /// </summary>
        private readonly TextBlock _title = new TextBlock { Font = UIFont.FromName("SFUIDisplay-Regular", 12), Editable = false, StringValue = "Annotation title", TranslatesAutoresizingMaskIntoConstraints = false };
        private int _styleIndex;
        /// <summary>
        /// Stays null until VisibleRects is set; the getter substitutes a single empty rect while
        /// it is null.
        /// </summary>
        private CGRect[] _visibleRects;

        public AnnotationItemView()
        {
            // facilitate NSView redraw on resize
            LayerContentsRedrawPolicy = NSViewLayerContentsRedrawPolicy.OnSetNeedsDisplay;
            // must be added after LayerContentsRedrawPolicy
            this.CreateTrackingAreas(VisibleRects);

            BackgroundColor = Colors.CalendarAnnotationBackground;
            
            AddSubview(_colorTab);
            AddSubview(_title);

            // Pins the strip to the left edge at 4 points wide and full height, then places the
            // title 4 points to its right, centred vertically.
            AddConstraints(
                _colorTab.WithSameLeft(this),
                _colorTab.Width().EqualTo(4),
                _colorTab.WithSameTop(this),
                _colorTab.WithSameBottom(this));
            AddConstraints(
                _title.ToRightOf(_colorTab, 4),
                _title.WithSameCenterY(this));
            
            ConstraintsVisualizer.Prepare(this);
        }

        public CGRect[] VisibleRects
        {
            // The null fallback lets the constructor call CreateTrackingAreas before any rects are
            // supplied, because it still gets a one-element array.
            get { return _visibleRects ?? new[] { CGRect.Empty }; }
            set
            {
                _visibleRects = value;
                // must be added after LayerContentsRedrawPolicy to survive redraws
                this.CreateTrackingAreas(VisibleRects);
                // After replacing the areas, this asks AppKit to refresh its tracking so enter and
                // exit events follow the new rects.
                UpdateTrackingAreas();
            }
        }

        public int StyleIndex
        {
            get { return _styleIndex; }
            set
            {
                // Because _styleIndex starts at 0, assigning 0 first is a no-op and the strip
                // stays blue rather than taking the fallback colour.
                if (_styleIndex != value)
                {
                    _styleIndex = value;
                    _colorTab.BackgroundColor = AnnotationColors.GetColor(value);
                    _colorTab.NeedsDisplay = true;
                }
            }
        }

        public string Title
        {
            get { return _title.StringValue; }
            set { _title.StringValue = value; }
        }

        public bool MouseOver { get {return _mouseOver; } set
            {
                // Repeated enter or exit events with the same state skip the recolour and redraw.
                if (_mouseOver == value) return;
                _mouseOver = value;
                BackgroundColor = value ? Colors.CalendarAnnotationBackgroundHover : Colors.CalendarAnnotationBackground;
                SetNeedsDisplayInRect(Bounds);
                NeedsDisplay = true;
            } }

        public override void MouseEntered(NSEvent theEvent)
        {
            MouseOver = true;
        }

        public override void MouseExited(NSEvent theEvent)
        {
            MouseOver = false;
        }
    }

    public static class AnnotationColors
    {
        /// <summary>
        /// Looks up indices 1 to 8 in the table; index 0, negative or any other index gets the
        /// fallback colour.
        /// </summary>
        public static NSColor GetColor(int styleIndex)
        {
            NSColor color;
            if (_styleIndexToColor.TryGetValue(styleIndex, out color)) return color;
            // Builds a fresh colour on each miss, with all three components at 0.6.
            return NSColor.FromRgb((float)0.600000, (float)0.600000, (float)0.600000);
        }

        // 0.600000, 0.600000, 0.600000 default
        static readonly System.Collections.Generic.Dictionary<int, NSColor> _styleIndexToColor;
        /// <summary>
        /// Fills the table once, before the first GetColor call, so lookups never see it partly
        /// built.
        /// </summary>
        static AnnotationColors()
        {
            var dict = new System.Collections.Generic.Dictionary<int, NSColor>();
            dict.Add(1, NSColor.FromRgb((float)0.859, (float)0.859, (float)0.859));
            dict.Add(2, NSColor.FromRgb((float)1, (float)0.255, (float)0.278));
            dict.Add(3, NSColor.FromRgb((float)1, (float)0.518, (float)0.286));
            dict.Add(4, NSColor.FromRgb((float)0.957, (float)0.823, (float)0.333));
            dict.Add(5, NSColor.FromRgb((float)0.604, (float)0.788, (float)0.467));
            dict.Add(6, NSColor.FromRgb((float)0.094, (float)0.565, (float)0.82));
            dict.Add(7, NSColor.FromRgb((float)0.345, (float)0.796, (float)0.945));
            dict.Add(8, NSColor.FromRgb((float)0.678, (float)0.016, (float)0.875));
            _styleIndexToColor = dict;
        }
    }
}
