/*
 * A LINQ queryable that only holds a provider and an expression tree; enumerating it passes the
 * whole expression to the provider's Execute and iterates the sequence that comes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ElneTia.SQLite
{
	public class Queryable<TSource> : IOrderedQueryable<TSource>
	{
		public Queryable(IQueryProvider provider, Expression expression = null)
		{
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}

			if (expression != null)
			{
				if (!typeof(IQueryable<TSource>).GetTypeInfo().IsAssignableFrom(expression.Type.GetTypeInfo()))
				{
					throw new ArgumentException("Invalid expresion", "expression");
				}
			}

			// With no expression given, the queryable is its own root, a constant node holding
			// itself, and operators composed on it build their trees on top of that node.
			Expression = expression ?? Expression.Constant(this);

			Provider = provider;
		}

		public Queryable(IQueryProvider provider, IQueryable<TSource> innerSource)
			: this(provider, Expression.Constant(innerSource))
		{}

		public Type ElementType => typeof (TSource);

		public Expression Expression { get; }

		public IQueryProvider Provider { get; }

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<TSource> GetEnumerator()
		{
			return Provider.Execute<IEnumerable<TSource>>(Expression).GetEnumerator();
		}
	}
}
