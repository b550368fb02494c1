// Stands in for the change notifications of the older ReactiveUI collections.
using System;
using System.Collections.Specialized;

namespace ReactiveUI
{
	public interface IReactiveNotifyCollectionChanged<out T>
	{
		IObservable<NotifyCollectionChangedEventArgs> Changed { get; }

		IObservable<T> ItemsAdded { get; }

		IObservable<T> BeforeItemsRemoved { get; }

		IObservable<int> CountChanged { get; }
	}
}
