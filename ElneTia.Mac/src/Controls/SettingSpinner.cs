/*
 * A vertical pair of arrow buttons for stepping a setting. Up is pinned to the top and both sides,
 * and Down sits directly below it and reaches the bottom. Without other constraints, the height
 * follows the buttons' intrinsic 12.5-point heights, 25 in total.
 */
using System;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class SettingSpinner : View
    {
        public AppKit.NSButton Up { get; } = new DirectionButton(_ => Shapes.DrawUpArrowTriangle(Colors.Charcoal, new CGPoint(2.5f, 5f), 1), new CGSize(17.5f, 12.5f)) { TranslatesAutoresizingMaskIntoConstraints = false };
        public AppKit.NSButton Down { get; } = new DirectionButton(_ => Shapes.DrawDownArrowTriangle(Colors.Charcoal, new CGPoint(2.5f, 2.5f), 1), new CGSize(17.5f, 12.5f)) { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Paints only in the Normal state and reports the size it was given. The arrows are drawn
        /// at fixed points, so the rectangle passed to the painter is ignored.
        /// </summary>
        class DirectionButton : Button
        {
            private readonly CGSize _size;

            public DirectionButton(Action<CGRect> drawIcon, CGSize size) : base(false, false)
            {
                _size = size;
                SetPainter(drawIcon, Common.ControlState.Normal);
            }

            public override CGSize IntrinsicContentSize => _size;
        }

        public SettingSpinner()
        {
            AddSubview(Up);
            AddSubview(Down);

            AddConstraints(Up.WithSameLeft(this),
                           Up.WithSameTop(this),
                           Up.WithSameRight(this));

            AddConstraints(Down.WithSameLeft(this),
                           Down.Below(Up),
                           Down.WithSameRight(this),
                           Down.WithSameBottom(this));
        }
    }
}
