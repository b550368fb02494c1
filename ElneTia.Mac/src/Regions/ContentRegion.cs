/*
 * Region that shows one item at a time. Showing a different item first removes all current
 * controllers. Showing the current item again only unhides the region.
 */
using System;

namespace ElneTia.Mac.Regions
{
	using ViewControllers;

	/// <summary>
	/// Represents a region containing a single ViewController
	/// </summary>
	public class ContentRegion : Region
	{
		/// <summary>
		/// Compared by reference. Remove and RemoveAll clear it, so showing the same item after
		/// removal goes through base.Show again.
		/// </summary>
		private object _currentItem;

		public override void Show(object item)
		{
			if (_currentItem == item)
			{
				View.Hidden = false;
				return;
			}

			RemoveAll();

			base.Show(item);
			View.Hidden = false;

			_currentItem = item;
		}

		public override void Remove(object item, Action<IViewController> onComplete = null)
		{
			base.Remove(item, onComplete);

			if(_currentItem == item)
			{
				_currentItem = null;
			}
		}

		public override void RemoveAll()
		{
			base.RemoveAll();

			_currentItem = null;
		}
	}
}
