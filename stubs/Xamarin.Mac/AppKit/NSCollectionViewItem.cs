// Stand-in for AppKit.NSCollectionViewItem: the controller of one item's view in a collection view.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSCollectionViewItem", true)]
	public partial class NSCollectionViewItem : NSViewController
	{
		public NSCollectionViewItem()
		{
		}

		protected internal NSCollectionViewItem(IntPtr handle) : base(handle)
		{
		}

		public virtual bool Selected { get; set; }
	}
}
