/*
 * Walks a view tree in pre-order and calls SubNodeHit for each subview with a running index. The
 * index grows in visit order, so views visited later get an equal or larger index.
 */
using AppKit;

namespace ElneTia.Mac.Controls.Common
{
    /// <summary>
    /// View hierarchy walker - https://en.wikipedia.org/wiki/Tree_traversal#Pre-order_.28NLR.29
    /// </summary>
    public abstract class ViewHierarchyWalker
    {
        private int _index;
        protected abstract bool SubNodeHit(NSView subNode, int index);

        public void Execute(NSView rootNode)
        {
            _index = 0;
            WalkNodes(rootNode);
        }

        private void WalkNodes(NSView node, int depth = 0)
        {
            // The counter rises once per visited node. For a root with children A and B, where A
            // has child C: A gets 1, C gets 2 and B gets 3. Siblings that come before any deeper
            // node share an index.
            _index++;
            foreach (NSView subNode in node.Subviews)
            {
                if (!SubNodeHit(subNode, _index))
                {
                    // Returning false stops only the remaining siblings at this level. The walk
                    // then carries on with the parent's later siblings.
                    break;
                }
                WalkNodes(subNode, depth + 1);
            }
        }
    }
}
