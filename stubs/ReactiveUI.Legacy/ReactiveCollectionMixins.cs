// Stands in for the older ReactiveUI derived collections: a list that mirrors a source
// through a selector and is rebuilt whenever the source reports a change.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace ReactiveUI
{
	public static class ReactiveCollectionMixins
	{
		public static IReadOnlyReactiveList<TNew> CreateDerivedCollection<T, TNew>(this IEnumerable<T> source, Func<T, TNew> selector)
		{
			var derived = new ReactiveList<TNew>(source.Select(selector));
			if (source is INotifyCollectionChanged notifying)
			{
				notifying.CollectionChanged += (sender, args) => derived.ReplaceAll(source.Select(selector).ToList());
			}
			return derived;
		}
	}
}
