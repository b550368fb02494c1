/*
 * Stacks subviews top to bottom with Auto Layout, separated by a fixed spacing and inset from the
 * edges, either stretched to the full inner width or centered horizontally. Every add or remove
 * calls Refresh, which drops all constraints and flags a rebuild; UpdateConstraints then chains
 * the visible views, pinning the first to the top inset and the last to the bottom inset so the
 * content sets the stack's height.
 */
using AppKit;
using CoreGraphics;
using System.Linq;

using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.Controls
{
    public class VerticalStackView : View
    {
        public VerticalStackView(float spacing = 0f, bool alignCenter = false, NSEdgeInsets contentInsets = default(NSEdgeInsets))
        {
            AlignCenter = alignCenter;
            ContentInsets = contentInsets;
            Spacing = spacing;
        }

        public VerticalStackView(ObjCRuntime.NativeHandle handle) : base(handle) {}

        /// <summary>
        /// Holds the view that WillRemoveSubview reports, since it is still among Subviews at that
        /// moment; the next rebuild skips it and clears the field.
        /// </summary>
        private NSView _removingSubview;


        public bool AlignCenter { get; }
        /// <summary>
        /// Toggling this, or hiding a child, takes effect only after Refresh.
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

            // With CollapseHiddens off, hidden views still take their slot and spacing.
            foreach (var view in Subviews.Exclude(_removingSubview).Where(v=>!CollapseHiddens || !v.Hidden))
            {
                view.TranslatesAutoresizingMaskIntoConstraints = false;

                if (previous == null)
                {
                    this.AddConstraints(view.AtTopOf(this, (float)ContentInsets.Top));
                }
                else
                {
                    this.AddConstraints(view.Below(previous, Spacing));
                }

                // Centered views may be narrower than the stack but must stay within the left and
                // right insets.
                if (AlignCenter)
                {
                    this.AddConstraints(
                        view.WithSameCenterX(this),
                        view.Left().GreaterThanOrEqualTo(0).LeftOf(this).Plus((float)ContentInsets.Left),
                        view.Right().LessThanOrEqualTo(0).RightOf(this).Minus((float)ContentInsets.Right)
                    );
                }
                else
                {
                    this.AddConstraints(
                        view.AtLeftOf(this, (float)ContentInsets.Left),
                        view.AtRightOf(this, (float)ContentInsets.Right)
                    );
                }

                previous = view;
            }

            if (previous != null)
            {
                this.AddConstraints(previous.AtBottomOf(this, (float)ContentInsets.Bottom));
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
            // Subviews is read once before the loop, so every view is visited while they are
            // removed, and each removal calls Refresh.
            foreach (var subview in this.Subviews)
            {
                subview.RemoveFromSuperview();
            }
        }
    }
    

    
}
