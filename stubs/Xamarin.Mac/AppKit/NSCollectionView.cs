// Stand-in for AppKit.NSCollectionView (prototype-based): setting Content makes an item per object
// from a fresh instance of the prototype's class (view loaded, represented object set), keeps the item
// views as subviews and places them in a grid of item-sized cells. Clicking an item selects it.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSCollectionView", true)]
	public partial class NSCollectionView : NSView
	{
		readonly List<NSCollectionViewItem> items = new List<NSCollectionViewItem>();
		NSObject[] content = new NSObject[0];
		NSIndexSet selectionIndexes = new NSIndexSet();

		public NSCollectionView()
		{
		}

		protected internal NSCollectionView(IntPtr handle) : base(handle)
		{
		}

		public override bool IsFlipped => true;

		public virtual NSCollectionViewItem ItemPrototype { get; set; }

		public virtual bool Selectable { get; set; }

		public virtual bool AllowsMultipleSelection { get; set; }

		/// <summary>
		/// Stored only; AppKit fills the background with these colors.
		/// </summary>
		public virtual NSColor[] BackgroundColors { get; set; }

		public virtual CGSize MinItemSize { get; set; }

		public virtual CGSize MaxItemSize { get; set; }

		public virtual NSObject[] Content
		{
			get => content;
			set
			{
				foreach (var item in items)
					item.View.RemoveFromSuperview();
				items.Clear();
				content = value ?? new NSObject[0];
				foreach (var representedObject in content)
				{
					var item = NewItemForRepresentedObject(representedObject);
					if (item == null)
						continue;
					items.Add(item);
					AddSubview(item.View);
				}
				selectionIndexes = new NSIndexSet();
				Layout();
			}
		}

		NSCollectionViewItem NewItemForRepresentedObject(NSObject representedObject)
		{
			if (ItemPrototype == null)
				return null;
			var item = (NSCollectionViewItem)Activator.CreateInstance(ItemPrototype.GetType());
			_ = item.View;
			item.RepresentedObject = representedObject;
			return item;
		}

		public virtual NSCollectionViewItem ItemAtIndex(nint index) =>
			index >= 0 && index < items.Count ? items[(int)index] : null;

		CGSize CellSize => MaxItemSize.Width > 0 ? MaxItemSize : MinItemSize;

		int Columns
		{
			get
			{
				var width = CellSize.Width;
				return width > 0 ? Math.Max(1, (int)Math.Floor((double)(Bounds.Width / width))) : 1;
			}
		}

		/// <summary>The item's cell in a grid of item-sized cells filling the view's width row by row.</summary>
		public virtual CGRect FrameForItemAtIndex(nint index)
		{
			var size = CellSize;
			var columns = Columns;
			return new CGRect((int)(index % columns) * size.Width, (int)(index / columns) * size.Height, size.Width, size.Height);
		}

		public override void Layout()
		{
			base.Layout();
			for (var i = 0; i < items.Count; i++)
				items[i].View.Frame = FrameForItemAtIndex(i);
			var rowsCount = (items.Count + Columns - 1) / Columns;
			SetFrameSize(new CGSize(Frame.Width, rowsCount * CellSize.Height));
		}

		public virtual NSIndexSet SelectionIndexes
		{
			get => selectionIndexes;
			set
			{
				selectionIndexes = value ?? new NSIndexSet();
				// Only the first index is marked selected; AppKit selects every index in the set.
				for (var i = 0; i < items.Count; i++)
					items[i].Selected = selectionIndexes.Count > 0 && selectionIndexes.FirstIndex == (nuint)i;
				NeedsDisplay = true;
			}
		}

		public override void MouseDown(NSEvent theEvent)
		{
			if (!Selectable)
				return;
			var point = ConvertPointFromView(theEvent.LocationInWindow, null);
			for (var i = 0; i < items.Count; i++)
			{
				if (FrameForItemAtIndex(i).Contains(point))
				{
					SelectionIndexes = new NSIndexSet((nuint)i);
					return;
				}
			}
		}
	}
}
