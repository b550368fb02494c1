/*
 * An NSCollectionView set up for single selection, with items 340 to 360 wide and 260 tall. It
 * republishes each non-empty selection through an observable as the item at the first selected
 * index. Changes to Hidden, Bounds or Frame trigger Layout only when the value differs from the
 * current one, and Layout does nothing while the view is hidden. Each layout marks the items that
 * end a row, and FrameForItemAtIndex narrows those to MinItemSize. Registration of disposables is
 * handed to a LifetimeManager.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Interfaces;

namespace ElneTia.Mac.Controls
{
	public class CollectionView : NSCollectionView, ILifetimeManager
	{
		readonly LifetimeManager _lifetimeManager = new LifetimeManager();

		public CollectionView()
		{
			ElneTia.Client.Memory.AddRef(this);
			Selectable = true;
			AllowsMultipleSelection = false;

			BackgroundColors = new[] {Colors.Charcoal};

			MinItemSize = new CGSize(340, 260);
			MaxItemSize = new CGSize(360, 260);
		}

		public CollectionView(IntPtr handle) :
			base(handle)
		{
			ElneTia.Client.Memory.AddRef(this);
		}

		readonly Subject<object> _itemSelected = new Subject<object>();

		/// <summary>
		/// Gets observable that fires whenever selection is changed
		/// </summary>
		/// <value>The item selected.</value>
		public IObservable<object> ItemSelected { get { return _itemSelected; } }

		public override NSIndexSet SelectionIndexes
		{
			get { return base.SelectionIndexes;}
			set
			{
				base.SelectionIndexes = value;
				if (value.Count > 0)
				{
					// Emits the item object, not the indexes. An empty selection emits nothing.
					_itemSelected.OnNext(ItemAtIndex((nint)SelectionIndexes.FirstIndex));
				}
			}
		}

		public override bool Hidden
		{
			get { return base.Hidden; }
			set
			{
				// The equality check avoids a layout pass when the value is unchanged.
				if (base.Hidden == value) return;
				base.Hidden = value;
				Layout();
			}
		}

		public override CGRect Bounds
		{
			get { return base.Bounds; }
			set
			{
				if (base.Bounds == value) return;
				base.Bounds = value;
				Layout();
			}
		}

		public override CGRect Frame
		{
			get { return base.Frame; }
			set
			{
				if (base.Frame == value) return;
				base.Frame = value;
				Layout();
			}
		}

		public override CGRect FrameForItemAtIndex(nint index)
		{
			var frame = base.FrameForItemAtIndex(index);
			// Items that end a row get MinItemSize (340 wide) and all others get MaxItemSize (360
			// wide). Both are 260 tall.
			if ((ItemAtIndex(index) as CollectionViewItem).LastInRow)
				return new CGRect(frame.Location, MinItemSize);
			return new CGRect(frame.Location, MaxItemSize);
		}


		public bool TimeLayout { get; set; }
		public bool ReportLayout { get; set; }

		public override void Layout()
		{
			if (Hidden) return;
			base.Layout();
			LayoutWhenVisible();
		}

		public virtual void LayoutWhenVisible()
		{
			// Each slot counts as 360 - 26 = 334 wide. A width of 1000 gives floor(2.99) = 2 items
			// per row, so indexes 1, 3, 5 and so on are marked. A width under 334 gives 0 items
			// per row, so the loop starts at -1 and the i >= 0 test marks nothing.
			var itemsPerRow = (int) Math.Floor(Bounds.Width/(MaxItemSize.Width - 26));
			for (var i = 0; i < Content.Length; i++)
				(ItemAtIndex(i) as CollectionViewItem).LastInRow = false;
			for (var i = itemsPerRow - 1; i < Content.Length && i >= 0; i = i + itemsPerRow)
			{
				(ItemAtIndex(i) as CollectionViewItem).LastInRow = true;
			}
		}

		public void Deregister(IDisposable item, bool dispose = false)
		{
					_lifetimeManager.Deregister(item, dispose);	
		}

		public void Register(params IDisposable[] items)
		{
					_lifetimeManager.Register(items);	
		}
	}
}
