// Stands in for the mutable list interface of the older ReactiveUI releases.
using System.Collections.Generic;

namespace ReactiveUI
{
	public interface IReactiveList<T> : IList<T>, IReactiveNotifyCollectionChanged<T>
	{
	}
}
