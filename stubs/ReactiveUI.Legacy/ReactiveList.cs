// Stands in for the older ReactiveUI list: a list that reports its changes as observables
// and through INotifyCollectionChanged.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive.Subjects;

namespace ReactiveUI
{
	/// <summary>
	/// Unlike ReactiveUI's ReactiveList, it raises no PropertyChanged for Count and has no
	/// Changing, BeforeItemsAdded, ItemChanged or change-suppression members.
	/// </summary>
	public class ReactiveList<T> : Collection<T>, IReactiveList<T>, IReadOnlyReactiveList<T>, INotifyCollectionChanged
	{
		readonly Subject<NotifyCollectionChangedEventArgs> _changed = new Subject<NotifyCollectionChangedEventArgs>();
		readonly Subject<T> _itemsAdded = new Subject<T>();
		readonly Subject<T> _beforeItemsRemoved = new Subject<T>();
		readonly Subject<int> _countChanged = new Subject<int>();

		public ReactiveList()
		{
		}

		public ReactiveList(IEnumerable<T> items) : base(new List<T>(items))
		{
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public IObservable<NotifyCollectionChangedEventArgs> Changed => _changed;

		public IObservable<T> ItemsAdded => _itemsAdded;

		public IObservable<T> BeforeItemsRemoved => _beforeItemsRemoved;

		public IObservable<int> CountChanged => _countChanged;

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
			_itemsAdded.OnNext(item);
			_countChanged.OnNext(Count);
		}

		protected override void RemoveItem(int index)
		{
			var item = this[index];
			_beforeItemsRemoved.OnNext(item);
			base.RemoveItem(index);
			Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
			_countChanged.OnNext(Count);
		}

		protected override void SetItem(int index, T item)
		{
			var old = this[index];
			_beforeItemsRemoved.OnNext(old);
			base.SetItem(index, item);
			Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
			_itemsAdded.OnNext(item);
		}

		protected override void ClearItems()
		{
			var count = Count;
			foreach (var item in this)
				_beforeItemsRemoved.OnNext(item);
			base.ClearItems();
			Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			if (count != 0)
				_countChanged.OnNext(0);
		}

		/// <summary>
		/// Replaces the whole content with one reset notification (used by derived lists).
		/// </summary>
		internal void ReplaceAll(IEnumerable<T> items)
		{
			var count = Count;
			Items.Clear();
			foreach (var item in items)
				Items.Add(item);
			Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			if (count != Count)
				_countChanged.OnNext(Count);
		}

		void Raise(NotifyCollectionChangedEventArgs args)
		{
			CollectionChanged?.Invoke(this, args);
			_changed.OnNext(args);
		}
	}
}
