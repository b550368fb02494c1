/*
 * A collection view item that carries a last-in-row flag; setting it marks the item's view for
 * redraw so drawing can reflect the new value.
 */
using System;
using AppKit;
using Foundation;

namespace ElneTia.Mac.Controls
{
    public class CollectionViewItem : NSCollectionViewItem
    {
        private bool _lastInRow;

        public CollectionViewItem() {}
        public CollectionViewItem(IntPtr ptr) : base(ptr) {}

        public bool LastInRow
        {
            get => _lastInRow;
            set
            {
                _lastInRow = value;
                View.NeedsDisplay = true;
            }
        }
    }
}
