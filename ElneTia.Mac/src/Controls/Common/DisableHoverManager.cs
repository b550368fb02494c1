using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;

namespace ElneTia.Mac.Controls.Common
{
    /// <summary>
    /// Holds registered overlays. AddOverlay accepts duplicates, and RemoveOverlay removes one
    /// occurrence. Execute disables hover for controls covered by a visible overlay that comes
    /// later in the walk.
    /// </summary>
    public class DisableHoverManager : IDisableHoverManager
    {
        private readonly List<NSView> _overlays = new List<NSView>();

        public void AddOverlay(NSView overlayView)
        {
            _overlays.Add(overlayView);
        }

        public void RemoveOverlay(NSView overlayView)
        {
            _overlays.Remove(overlayView);
        }

        public void Execute(NSView rootNode, IEnumerable<NSView> excluded = null)
        {
            if (rootNode == null)
            {
                return;
            }

            var locator = new LocateViewDepthWalker();
            // Indices are pre-order positions from the walker; a larger index means visited later.
            Dictionary<NSView, int> overlayIndexLookup = locator.GetIndicies(rootNode, _overlays);
            new DisableHoverBelowOverlaysWalker(overlayIndexLookup, excluded).Execute(rootNode);
        }
    }

    //This will return all the NSViews that are subviews of rootView with their index
    public class LocateViewDepthWalker : ViewHierarchyWalker
    {
        private List<NSView> _views;
        private readonly Dictionary<NSView, int> _map = new Dictionary<NSView, int>();

        public Dictionary<NSView, int> GetIndicies(NSView rootNode, List<NSView> views)
        {
            _views = views;
            _map.Clear();
            this.Execute(rootNode);

            return _map;
        }

        protected override bool SubNodeHit(NSView subNode, int index)
        {
            if (_views.Contains(subNode))
            {
                // Each view appears once in a tree, so Add never meets a duplicate key during one
                // walk.
                _map.Add(subNode, index);
            }

            return true;
        }
    }

    //This will disable the hover states of subviews of a NSView if they are drawn below an overlay
    public class DisableHoverBelowOverlaysWalker : ViewHierarchyWalker
    {
        //This is a dictionary of NSViews and their index relative to the rootView of this walker
        private readonly Dictionary<NSView, int> _overlayIndices;
        private readonly HashSet<NSView> _excluded;

        public DisableHoverBelowOverlaysWalker(Dictionary<NSView, int> overlayIndices, IEnumerable<NSView> excluded = null)
        {
            _overlayIndices = overlayIndices;
            _excluded = new HashSet<NSView>(excluded ?? new NSView[0]);
        }

        protected override bool SubNodeHit(NSView subNode, int index)
        {
            if (_excluded.Contains(subNode))
            {
                return true;
            }

            var hoverView = subNode as IHoverable;
            var textField = subNode as NSTextField;
            if (hoverView == null && textField == null)
            {
                return true;
            }

            //This grabs all the overlays that are further down in the tree than this node and then checks to see if they overlap
            // and finally it checks to see if they are hidden or not
            bool visible = !_overlayIndices.Where(p => p.Value > index && !p.Key.Hidden && p.Key.Frame != CGRect.Empty).Select(p => p.Key).ToArray()
                .Where(o => o.ConvertRectToView(o.Bounds, null).IntersectsWith(subNode.ConvertRectToView(subNode.Bounds, null)))
                .ToArray()
                .Any();

            // hover-ability:
            if (hoverView != null)
            {
                // Uncovered controls get null and covered ones get an empty array.
                hoverView.VisibleRects = (visible) ? null : new CGRect[] { };
            }

            // TextField and TextBlock keep their own enabled state
            if (textField != null && !(textField is TextField) && !(textField is TextBlock))
            {
                // Plain text fields get Enabled from coverage, replacing any value set elsewhere
                // each time Execute runs.
                textField.Enabled = visible;
            }

            return true;
        }

        /// <summary>
        /// The difference between 2 rects. rectOne removing all areas that intersect with rectTwo
        /// </summary>
        /// <returns>The rect collection.</returns>
        /// <param name="rectOne">Rect one.</param>
        /// <param name="rectTwo">Rect two.</param>
        private CGRect[] Subtract(CGRect rectOne, CGRect rectTwo)
        {
            if (rectOne == CGRect.Empty)
            {
                return new CGRect[] { };
            }
            CGRect intersect = CGRect.Intersect(rectOne, rectTwo);
            if (intersect == CGRect.Empty)
            {
                return new CGRect[] { rectOne };
            }

            var rects = new List<CGRect>();
            CGRect remainder = default(CGRect);
            CGRect cutRect = RectBetween(rectOne, intersect, ref remainder, CGRectEdge.MaxYEdge);
            if (cutRect != CGRect.Empty)
            {
                rects.Add(cutRect);
            }
            
            cutRect = RectBetween(remainder, intersect, ref remainder, CGRectEdge.MinYEdge);
            if (cutRect != CGRect.Empty)
            {
                rects.Add(cutRect);
            }
            
            cutRect = RectBetween(remainder, intersect, ref remainder, CGRectEdge.MaxXEdge);
            if (cutRect != CGRect.Empty)
            {
                rects.Add(cutRect);
            }

            cutRect = RectBetween(remainder, intersect, ref remainder, CGRectEdge.MinXEdge);
            if (cutRect != CGRect.Empty)
            {
                rects.Add(cutRect);
            }

            return rects.ToArray();
        }

        /// <summary>
        /// Determine the difference between rect 1 and rect 2 along the specified edge.
        /// </summary>
        /// <returns>The between.</returns>
        /// <param name="rect1">Rect1.</param>
        /// <param name="rect2">Rect2.</param>
        /// <param name="remainder">Remainder.</param>
        /// <param name="edge">Edge.</param>
        private CGRect RectBetween(CGRect rect1, CGRect rect2, ref CGRect remainder, CGRectEdge edge)
        {
            CGRect intersect = CGRect.Intersect(rect1, rect2);
            if (intersect == CGRect.Empty)
            {
                return CGRect.Empty;
            }
            nfloat amount = 0;
            switch (edge)
            {
                case CGRectEdge.MaxYEdge:
                    amount = rect1.Size.Height - (intersect.Y - rect1.Y);
                    if (amount > rect1.Size.Height)
                    {
                        amount = rect1.Size.Height;
                    }
                    break;
                case CGRectEdge.MinYEdge:
                    amount = rect1.Size.Height - (rect1.GetMaxY() - intersect.GetMaxY());
                    if (amount > rect1.Size.Height)
                    {
                        amount = rect1.Size.Height;
                    }
                    break;
                case CGRectEdge.MaxXEdge:
                    amount = rect1.Size.Width - (intersect.X - rect1.X);
                    if (amount > rect1.Size.Width)
                    {
                        amount = rect1.Size.Width;
                    }
                    break;
                case CGRectEdge.MinXEdge:
                    amount = rect1.Size.Width - (rect1.GetMaxX() - intersect.GetMaxX());
                    if (amount > rect1.Size.Width)
                    {
                        amount = rect1.Size.Width;
                    }
                    break;
            }

            CGRect cutRect;
            rect1.Divide(amount, edge, out cutRect, out remainder);

            return remainder;
        }
    }
}
