// Stands in for the read-only list interface of the older ReactiveUI releases.
using System.Collections.Generic;

namespace ReactiveUI
{
	public interface IReadOnlyReactiveList<out T> : IReadOnlyList<T>, IReactiveNotifyCollectionChanged<T>
	{
	}
}
