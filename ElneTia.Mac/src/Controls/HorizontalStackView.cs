/*
 * Stacks subviews left to right with Auto Layout, separated by a fixed spacing and inset from the
 * edges, either stretched to the full inner height or centered vertically. Every add or remove
 * calls Refresh, which drops all constraints and flags a rebuild; UpdateConstraints then chains
 * the visible views and pins the first to the left inset and the last to the right inset, so the
 * content sets the stack's width.
 */
using AppKit;
using CoreGraphics;
using System.Linq;

using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.Controls
{
    public class HorizontalStackView : View
    {
        public HorizontalStackView(float spacing = 0f, bool alignCenter = false, NSEdgeInsets contentInsets = default(NSEdgeInsets))
        {
            AlignCenter = alignCenter;
            ContentInsets = contentInsets;
            Spacing = spacing;
        }

        public HorizontalStackView(ObjCRuntime.NativeHandle handle) : base(handle) {}
        
        /// <summary>
        /// WillRemoveSubview runs while the leaving view is still among Subviews, so it is recorded
        /// here, skipped by the next rebuild and then cleared.
        /// </summary>
        private NSView _removingSubview;

        public bool AlignCenter { get; }
        
        /// <summary>
        /// Changing this or a child's Hidden flag does not rebuild on its own; call Refresh
        /// afterwards.
        /// </summary>
        public bool CollapseHiddens { get; set; }
        
        public NSEdgeInsets ContentInsets { get; }

        public float Spacing { get; }

        public void AddSubviews(params NSView[] views)
        {
            foreach (var v in views)
            {
                AddSubview(v);
            }
        }

        public void Refresh()
        {
            this.ClearConstraints();
            NeedsUpdateConstraints = true;
        }
        public override void UpdateConstraints()
        {
            base.UpdateConstraints();

            NSView previous = null;

            // Hidden views are left out only when CollapseHiddens is set; otherwise they keep
            // their slot.
            foreach (var view in Subviews.Exclude(_removingSubview).Where(v=>!CollapseHiddens || !v.Hidden))
            {
                view.TranslatesAutoresizingMaskIntoConstraints = false;

                if (previous == null)
                {
                    this.AddConstraints(view.AtLeftOf(this, (float)ContentInsets.Left));
                }
                else
                {
                    this.AddConstraints(view.ToRightOf(previous, Spacing));
                }

                // Centered views may be shorter than the stack but must stay within the top and
                // bottom insets.
                if (AlignCenter)
                {
                    this.AddConstraints(
                        view.WithSameCenterY(this),
                        view.Top().GreaterThanOrEqualTo(0).TopOf(this).Plus((float)ContentInsets.Top),
                        view.Bottom().LessThanOrEqualTo(0).BottomOf(this).Minus((float)ContentInsets.Bottom)
                    );
                }
                else
                {
                    this.AddConstraints(
                        view.AtTopOf(this, (float)ContentInsets.Top),
                        view.AtBottomOf(this, (float)ContentInsets.Bottom)
                    );
                }

                previous = view;
            }

            if (previous != null)
            {
                this.AddConstraints(previous.AtRightOf(this, (float)ContentInsets.Right));
            }

            _removingSubview = null;
        }
        
        public override void DidAddSubview(NSView subview)
        {
            base.DidAddSubview(subview);
            Refresh();
        }


        public override void WillRemoveSubview(NSView subview)
        {
            base.WillRemoveSubview(subview);
            _removingSubview = subview;
            Refresh();
        }

        public void RemoveSubviews()
        {
            // The array is read once before the loop, so each view is visited even as they are
            // removed; each removal triggers its own Refresh.
            foreach (var subview in this.Subviews)
            {
                subview.RemoveFromSuperview();
            }
        }
    }
}
