/*
 * Thin wrappers that build a finished FluentLayout in one call. Each one chains an attribute of
 * the view, EqualTo with a constant, and the matching attribute of another view. Bottom and right
 * edges negate the margin, so a positive margin still means inward or further apart. The combining
 * helpers pass several of these single constraints to one FluentLayout.
 */
using AppKit;
using Cirrious.FluentLayouts.Touch;

namespace ElneTia.Mac
{
    /// <summary>
    /// Whole constraints in one call, built on the attribute helpers of FluentLayoutExtensions. A
    /// margin always moves the view inwards (AtXOf) or away from the other view (Below, Above,
    /// ToLeftOf, ToRightOf).
    /// </summary>
    public static class AdvancedFluentLayoutExtensions
    {
        /// <summary>
        /// Top = parent top + margin, so a margin of 8 places the top edge 8 points inside the
        /// parent.
        /// </summary>
        public static FluentLayout AtTopOf(this NSView view, NSView parent, float margin = 0) { return view.Top().EqualTo(margin).TopOf(parent); }
        /// <summary>
        /// Bottom = parent bottom − margin. A margin of 8 lifts the bottom edge 8 points inside
        /// instead of pushing it out.
        /// </summary>
        public static FluentLayout AtBottomOf(this NSView view, NSView parent, float margin = 0) { return view.Bottom().EqualTo(-margin).BottomOf(parent); }
        public static FluentLayout AtLeftOf(this NSView view, NSView parent, float margin = 0) { return view.Left().EqualTo(margin).LeftOf(parent); }
        public static FluentLayout AtRightOf(this NSView view, NSView parent, float margin = 0) { return view.Right().EqualTo(-margin).RightOf(parent); }

        /// <summary>
        /// Top = previous bottom + verticalOffset, so an offset of 10 leaves a 10-point gap.
        /// </summary>
        public static FluentLayout Below(this NSView view, NSView previous, float verticalOffset = 0) { return view.Top().EqualTo(verticalOffset).BottomOf(previous); }
        /// <summary>
        /// Bottom = next top − margin, which keeps the gap positive for a positive margin.
        /// </summary>
        public static FluentLayout Above(this NSView view, NSView next, float margin = 0) { return view.Bottom().EqualTo(-margin).TopOf(next); }
        public static FluentLayout ToRightOf(this NSView view, NSView previous, float margin = 0) { return view.Left().EqualTo(margin).RightOf(previous); }
        public static FluentLayout ToLeftOf(this NSView view, NSView next, float margin = 0) { return view.Right().EqualTo(-margin).LeftOf(next); }

        public static FluentLayout WithSameLeft(this NSView view, NSView other) { return view.Left().EqualTo().LeftOf(other); }
        public static FluentLayout WithSameRight(this NSView view, NSView other) { return view.Right().EqualTo().RightOf(other); }
        /// <summary>
        /// Unlike the other WithSame helpers, this one takes an offset: a margin of 4 puts the top
        /// 4 points below the other view's top.
        /// </summary>
        public static FluentLayout WithSameTop(this NSView view, NSView other, float margin = 0) { return view.Top().EqualTo(margin).TopOf(other); }
        public static FluentLayout WithSameBottom(this NSView view, NSView other) { return view.Bottom().EqualTo().BottomOf(other); }
        public static FluentLayout WithSameCenterX(this NSView view, NSView other) { return view.CenterX().EqualTo().CenterXOf(other); }
        public static FluentLayout WithSameCenterY(this NSView view, NSView other) { return view.CenterY().EqualTo().CenterYOf(other); }
        public static FluentLayout WithSameWidth(this NSView view, NSView other) { return view.Width().EqualTo().WidthOf(other); }
        public static FluentLayout WithSameHeight(this NSView view, NSView other) { return view.Height().EqualTo().HeightOf(other); }
        public static FluentLayout WithSameBaseline(this NSView view, NSView other) { return view.Baseline().EqualTo().BaselineOf(other); }

        public static FluentLayout WithSameCenter(this NSView view, NSView other)
        {
            // Centering needs two constraints, X and Y, and they are passed together.
            return new FluentLayout(view.WithSameCenterX(other), view.WithSameCenterY(other));
        }

        /// <summary>
        /// All four edges follow the other view's, inset by margin (a negative margin grows the view).
        /// </summary>
        public static FluentLayout SameAs(this NSView view, NSView other, float margin = 0)
        {
            // Each edge helper applies its own sign, so one margin insets all sides alike: a
            // margin of 5 gives left +5, top +5, right −5 and bottom −5.
            return new FluentLayout(
                view.AtLeftOf(other, margin),
                view.AtTopOf(other, margin),
                view.AtRightOf(other, margin),
                view.AtBottomOf(other, margin));
        }

        /// <summary>
        /// The view's width is ratio times the other view's width.
        /// </summary>
        public static FluentLayout WithRelativeWidth(this NSView view, NSView other, float ratio)
        {
            // A ratio of 0.5 against a 200-point-wide other view gives a width of 100.
            return view.Width().EqualTo().WidthOf(other).WithMultiplier(ratio);
        }

        /// <summary>
        /// Width divided by height equals ratio.
        /// </summary>
        public static FluentLayout WithAspectRatio(this NSView view, float ratio)
        {
            // Width = own height × ratio, so a ratio of 2 with a height of 30 gives a width of 60.
            return view.Width().EqualTo().HeightOf(view).WithMultiplier(ratio);
        }
    }
}
