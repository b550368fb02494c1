/*
 * Lays subviews out in one top-aligned row of equal-width columns, each column's width being a
 * share of the container's width minus its part of the gaps. Each added subview drops all
 * constraints and flags a rebuild.
 */
using AppKit;
using CoreGraphics;
using System;
using System.Reactive.Linq;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.Controls
{
    public class UniformHorizontalStackView : View
    {
        public readonly float _spacing;

        public UniformHorizontalStackView(float spacing = 0f)
        {
            _spacing = spacing;
        }

        public UniformHorizontalStackView(ObjCRuntime.NativeHandle handle) : base(handle) { }

        public override void AddSubview(NSView aView)
        {
            aView.TranslatesAutoresizingMaskIntoConstraints = false;

            base.AddSubview(aView);

            this.ClearConstraints();
            NeedsUpdateConstraints = true;

            
        }

        public override void UpdateConstraints()
        {
            base.UpdateConstraints();

            var columns = Subviews.Length;

            // With 4 subviews and spacing 12, the three gaps total 36, so 9 is taken off each
            // quarter-width column; with no subviews the loop below adds nothing.
            var sharedHorizontalSpacing = ((columns - 1) * _spacing) / columns;

            NSView previous = null;

            foreach (var subview in Subviews)
            {
                if (previous == null)
                {
                    this.AddConstraints(
                        subview.WithSameTop(this),
                        subview.WithSameLeft(this)
                    );
                }
                else
                {
                    this.AddConstraints(subview.WithSameTop(previous), subview.ToRightOf(previous, _spacing));
                }

                // Heights may not exceed the container's, and nothing pins the last view to the
                // right or the bottom.
                this.AddConstraints(subview.WithRelativeWidth(this, 1 / (float)columns).Minus(sharedHorizontalSpacing), subview.Height().LessThanOrEqualTo(0f).HeightOf(this));

                previous = subview;
            }
        }
    }
}
