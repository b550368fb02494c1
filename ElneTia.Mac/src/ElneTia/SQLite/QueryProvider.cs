/*
 * Turns a LINQ expression tree over Queryable<T> into calls on an SQLite-net TableQuery<T> taken
 * from the shared Container. Execute finds the element type, and Visit walks the chain of query
 * calls, queuing one closure per operator. Each closure binds a generic *Clause method to the
 * element type by reflection, using MethodInfo fields that the static constructor fills once.
 * Starting from Container.Table<T>, the closures run in order while the Container is locked. The
 * result is then passed through Container.Manage, or through ManageAll when a sequence is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;
using ElneTia.Interfaces.Attributes;


namespace ElneTia.SQLite
{
    /// <summary>
    /// Every member is marked to be kept, because the static constructor finds the *Clause methods
    /// by name through reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class QueryProvider : IQueryProvider
    {
        /// <summary>
        /// Each cached method is generic and still open. It is closed with MakeGenericMethod for
        /// the element type each time a closure runs.
        /// </summary>
        private static readonly MethodInfo AnyClauseMethod;
        private static readonly MethodInfo CountClauseMethod;
        private static readonly MethodInfo CreateTableQueryMethod;
        private static readonly MethodInfo FirstClauseMethod;
        private static readonly MethodInfo FirstOrDefaultClauseMethod;
        private static readonly MethodInfo OrderByClauseMethod;
        private static readonly MethodInfo OrderByDescendingClauseMethod;
        private static readonly MethodInfo SelectClauseMethod;
        private static readonly MethodInfo SingleClauseMethod;
        private static readonly MethodInfo SingleOrDefaultClauseMethod;
        private static readonly MethodInfo SkipClauseMethod;
        private static readonly MethodInfo TakeClauseMethod;
        private static readonly MethodInfo ToEnumerableMethod;
        private static readonly MethodInfo WhereClauseMethod;
        static QueryProvider()
        {
            // GetRuntimeMethods also returns non-public methods. Each name below must match only
            // one method: two matches make SingleOrDefault throw inside the type initializer, and
            // no match leaves the field null.
            var methods = typeof(QueryProvider).GetRuntimeMethods().ToArray();
            AnyClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(AnyClause));
            CountClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(CountClause));
            CreateTableQueryMethod = methods.SingleOrDefault(x => x.Name == nameof(CreateTableQuery));
            FirstClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(FirstClause));
            FirstOrDefaultClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(FirstOrDefaultClause));
            OrderByClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(OrderByClause));
            OrderByDescendingClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(OrderByDescendingClause));
            SelectClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(SelectClause));
            SingleClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(SingleClause));
            SingleOrDefaultClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(SingleOrDefaultClause));
            SkipClauseMethod = methods.SingleOrDefault(x => x.Name == nameof(SkipClause));
            // These three lookups use string literals, so renaming the method leaves the field
            // null without a compile error.
            TakeClauseMethod = methods.SingleOrDefault(x => x.Name == "TakeClause");
            ToEnumerableMethod = methods.SingleOrDefault(x => x.Name == "ToEnumerable");
            WhereClauseMethod = methods.SingleOrDefault(x => x.Name == "WhereClause");
        }

        /// <summary>
        /// Every query starts from this Container's tables, and every returned entity goes through
        /// it, so it cannot be null.
        /// </summary>
        public QueryProvider(Container container)
        {
            if (container == null) { throw new ArgumentNullException(nameof(container)); }
            Container = container;
        }

        public Container Container { get; }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new Queryable<TElement>(this, expression);
        }

        /// <summary>
        /// Activator wraps any exception from the Queryable constructor in a
        /// TargetInvocationException.
        /// </summary>
        public IQueryable CreateQuery(Expression expression)
        {
            if (expression == null) { throw new ArgumentNullException(nameof(expression)); }

            try
            {
                return
                    Activator.CreateInstance(
                        typeof(Queryable<>).MakeGenericType(expression.Type),
                        this,
                        expression
                    ) as IQueryable;
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception shows callers the constructor's own exception
                // rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// For source.Where(p).Take(5).FirstOrDefault(), the type is T and the queue holds Where,
        /// Take and FirstOrDefault. Starting from Table&lt;T&gt;, result becomes a filtered
        /// TableQuery, then a limited TableQuery, and then a single T or null.
        /// </summary>
        public TResult Execute<TResult>(Expression expression)
        {
            // For a call chain, this reads the type of the outermost call's source argument, so
            // Where(...).First() yields the element type of the Where result.
            var type = GetParameterType(expression);
            var queue = Visit(expression);

            var isEnumerable = false;
            var resultType = typeof(TResult);
            if (resultType.GetTypeInfo().IsGenericType)
            {
                var genericTypeDefinition = resultType.GetGenericTypeDefinition();
                // Only a TResult of exactly IEnumerable<X> counts as a sequence. List<X> or
                // IQueryable<X> would be cast directly from whatever the last step returned.
                if (isEnumerable = typeof(IEnumerable<>) == genericTypeDefinition)
                {
                    // This step is queued after every operator, so the query is built fully before
                    // ToEnumerable reads it and manages the rows.
                    queue.Enqueue((t, q) => ToEnumerableMethod.MakeGenericMethod(t).Invoke(this, new[] { q }));
                }
            }

            // The seed value is a TableQuery<type>. Each later step takes the current object and
            // returns the next one, which may be a query, an entity, a bool or an int.
            object result = CreateTableQueryMethod.MakeGenericMethod(type).Invoke(this, null);
            // Building the query and reading it both happen under the Container lock, so queries
            // that share this Container run one at a time. Manage runs after the lock is released.
            lock (Container)
            {
                Func<Type, object, object> action;
                while (queue.Any() && (action = queue.Dequeue()) != null)
                {
                    // Every step receives the same element type, found once before the loop. The
                    // closures for a clause with a key type (OrderBy, OrderByDescending) take
                    // their type arguments from the lambda instead.
                    result = action(type, result);
                }
            }

            var tResult = (TResult)result;
            // Sequences were already managed in ToEnumerable. A null result, such as an empty
            // FirstOrDefault, skips Manage.
            if (!isEnumerable && tResult != null)
            {
                tResult = Container.Manage(tResult);
            }

            return tResult;
        }

        /// <summary>
        /// Queryable.OrderBy passes its key lambda wrapped in a Quote UnaryExpression. The lambda
        /// is its Operand.
        /// </summary>
        private object ApplySort(UnaryExpression expression, MethodInfo method, object query)
        {
            return ApplySort(expression.Operand as LambdaExpression, method, query);
        }

        private object ApplySort(LambdaExpression lambda, MethodInfo method, object query)
        {
            // The key must be a direct property of the lambda parameter, as in x => x.Name. Any
            // other body fails here or with a null reference below.
            var body = (MemberExpression)lambda.Body;
            var parameter = body.Expression as ParameterExpression;
            var keyProperty = body.Member as PropertyInfo;
            // For x => x.Name with a string Name, this invokes OrderByClause<T, string>(query,
            // lambda).
            return method.MakeGenericMethod(parameter.Type, keyProperty.PropertyType).Invoke(this, new[] { query, lambda });
        }

        /// <summary>
        /// A constant gives its own type (the root Queryable), and a method call gives the type of
        /// its first argument. A listed generic collection type is unwrapped to its element type,
        /// so IOrderedQueryable&lt;Person&gt; gives Person. Any other type is returned as is, and
        /// any other kind of expression gives null.
        /// </summary>
        public Type GetParameterType(Expression expression)
        {
            Type type = null;

            var constantExpression = expression as ConstantExpression;
            if (constantExpression != null)
            {
                type = constantExpression.Type;
            }
            else
            {
                var methodCallExpression = expression as MethodCallExpression;
                if (methodCallExpression != null)
                {
                    type = methodCallExpression.Arguments[0].Type;
                }
            }

            if (null == type) { return null; }

            if (type.GetTypeInfo().IsGenericType)
            {
                var genericTypeDefinition = type.GetGenericTypeDefinition();
                if (
                    typeof(IEnumerable<>) == genericTypeDefinition ||
                    typeof(IOrderedEnumerable<>) == genericTypeDefinition ||
                    typeof(IQueryable<>) == genericTypeDefinition ||
                    typeof(IOrderedQueryable<>) == genericTypeDefinition ||
                    typeof(Queryable<>) == genericTypeDefinition
                )
                {
                    return type.GenericTypeArguments[0];
                }
            }
            return type;
        }

        /// <summary>
        /// A bare constant, as when the root queryable is enumerated directly, leaves the queue
        /// empty. Execute then returns the whole table, plus the ToEnumerable step.
        /// </summary>
        private Queue<Func<Type, object, object>> Visit(Expression expression)
        {
            var queue = new Queue<Func<Type, object, object>>();
            var methodCallExpression = expression as MethodCallExpression;
            if (methodCallExpression != null)
            {
                VisitMethodCall(methodCallExpression, queue);
            }
            return queue;
        }

        /// <summary>
        /// Recursing into the source first queues the innermost call first, so
        /// Where(p).OrderBy(k).Take(10) queues Where, OrderBy, Take in the order written. Methods
        /// not named below are rejected, as Select is.
        /// </summary>
        private void VisitMethodCall(MethodCallExpression expression, Queue<Func<Type, object, object>> queue)
        {
            // For extension-method calls, Arguments[0] is the source sequence, and the optional
            // lambda or count is at Arguments[1].
            var innerMethodCallExpression = expression.Arguments[0] as MethodCallExpression;
            if (innerMethodCallExpression != null)
            {
                VisitMethodCall(innerMethodCallExpression, queue);
            }

            if (nameof(Enumerable.Any) == expression.Method.Name)
            {
                // The predicate overload carries a quoted lambda as a second argument. Without
                // one, null is queued, and the clause then applies no filter.
                queue.Enqueue(Any(expression.Arguments.Count > 1 ? expression.Arguments[1] as UnaryExpression : null));
            }
            else if (nameof(Enumerable.Count) == expression.Method.Name)
            {
                queue.Enqueue(Count(expression.Arguments.Count > 1 ? expression.Arguments[1] as UnaryExpression : null));
            }
            else if (nameof(Enumerable.First) == expression.Method.Name)
            {
                queue.Enqueue(First(expression.Arguments.Count > 1 ? expression.Arguments[1] as UnaryExpression : null));
            }
            else if (nameof(Enumerable.FirstOrDefault) == expression.Method.Name)
            {
                queue.Enqueue(FirstOrDefault(expression.Arguments.Count > 1 ? expression.Arguments[1] as UnaryExpression : null));
            }
            else if (nameof(Enumerable.OrderBy) == expression.Method.Name)
            {
                queue.Enqueue(OrderBy(expression.Arguments[1] as UnaryExpression));
            }
            else if (nameof(Enumerable.OrderByDescending) == expression.Method.Name)
            {
                queue.Enqueue(OrderByDescending(expression.Arguments[1] as UnaryExpression));

            }
            else if (nameof(Enumerable.Select) == expression.Method.Name)
            {
                throw new NotSupportedException("Select is not currently supported");
            }
            else if (nameof(Enumerable.Single) == expression.Method.Name)
            {
                queue.Enqueue(Single(expression.Arguments.Count > 1 ? expression.Arguments[1] as UnaryExpression : null));
            }
            else if (nameof(Enumerable.SingleOrDefault) == expression.Method.Name)
            {
                queue.Enqueue(SingleOrDefault(expression.Arguments.Count > 1 ? expression.Arguments[1] as UnaryExpression : null));
            }
            else if (nameof(Enumerable.Skip) == expression.Method.Name)
            {
                // Queryable.Skip and Take store their count as a ConstantExpression, so it is
                // unboxed straight to int.
                queue.Enqueue(Skip((int)((ConstantExpression)expression.Arguments[1]).Value));
            }
            else if (nameof(Enumerable.Take) == expression.Method.Name)
            {
                queue.Enqueue(Take((int)((ConstantExpression)expression.Arguments[1]).Value));
            }
            else if (nameof(Enumerable.Where) == expression.Method.Name)
            {
                queue.Enqueue(Where(expression.Arguments[1] as UnaryExpression));
            }
            else
            {
                throw new NotSupportedException($"{expression.Method.Name} is not currently supported");
            }
        }

        public object Execute(Expression expression)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Operand strips the Quote to give the Expression&lt;Func&lt;T, bool&gt;&gt; that
        /// AnyClause expects. It stays null when no predicate was given.
        /// </summary>
        public Func<Type, object, object> Any(UnaryExpression expression)
        {
            return (t, q) => AnyClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression?.Operand });
        }

        public bool AnyClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            if (expression != null) { query = query.Where(expression); }
            // There are up to three attempts with no delay. retries goes from 3 to 2 to 1 on
            // failures, and the third SQLiteException takes it to 0 and is rethrown.
            for (int retries = 3; true;)
            {
                try
                {
                    return query.Count() > 0;
                }
                catch (SQLiteException)
                {
                    if (0 >= (--retries))
                    {
                        throw;
                    }
                    continue;
                }
            }
        }

        public Func<Type, object, object> Count(UnaryExpression expression)
        {
            return (t, q) => CountClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression?.Operand });
        }

        public int CountClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            // The predicate overload of Count filters and counts in one call. Otherwise every row
            // of the current query is counted.
            return expression != null ? query.Count(expression) : query.Count();
        }

        public TableQuery<T> CreateTableQuery<T>() where T : class, new()
        {
            // Each execution starts from a new table query for T, taken from the Container.
            return Container.Table<T>();
        }

        public Func<Type, object, object> First(UnaryExpression expression)
        {
            return (t, q) => FirstClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression?.Operand });
        }

        public T FirstClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            if (expression != null) { query = query.Where(expression); }
            // Take(1) limits the read to one row. First throws InvalidOperationException when
            // nothing matches.
            return query.Take(1).ToList().First();
        }

        public Func<Type, object, object> FirstOrDefault(UnaryExpression expression)
        {
            return (t, q) => FirstOrDefaultClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression?.Operand });
        }

        public T FirstOrDefaultClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            if (expression != null) { query = query.Where(expression); }
            return query.Take(1).ToList().FirstOrDefault();
        }

        public Func<Type, object, object> OrderBy(UnaryExpression expression)
        {
            // The element type t is not used here, because ApplySort takes both type arguments
            // from the key lambda.
            return (t, q) => ApplySort(expression, OrderByClauseMethod, q);
        }

        public TableQuery<T> OrderByClause<T, TKey>(TableQuery<T> query, Expression<Func<T, TKey>> expression)
            where T : class, new()
        {
            return query.OrderBy(expression);
        }

        public Func<Type, object, object> OrderByDescending(UnaryExpression expression)
        {
            return (t, q) => ApplySort(expression, OrderByDescendingClauseMethod, q);
        }

        public TableQuery<T> OrderByDescendingClause<T, TKey>(TableQuery<T> query, Expression<Func<T, TKey>> expression)
            where T : class, new()
        {
            return query.OrderByDescending(expression);
        }

        public Func<Type, object, object> Select(UnaryExpression expression)
        {
            return (t, q) => SelectClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression.Operand });
        }

        public TableQuery<TResult> SelectClause<T, TResult>(TableQuery<T> query, Expression<Func<T, TResult>> expression)
            where T : class, new()
        {
            return query.Select(expression);
        }

        public Func<Type, object, object> Skip(int value)
        {
            // The count is captured when the expression is visited, and it is boxed into the
            // argument array when the step runs.
            return (t, q) => SkipClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, value });
        }

        public TableQuery<T> SkipClause<T>(TableQuery<T> query, int value)
            where T : class, new()
        {
            return query.Skip(value);
        }

        public Func<Type, object, object> Single(UnaryExpression expression)
        {
            return (t, q) => SingleClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression?.Operand });
        }

        public T SingleClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            if (expression != null) { query = query.Where(expression); }
            // Two rows are read, so Single throws when none or more than one match.
            return query.Take(2).ToList().Single();
        }

        public Func<Type, object, object> SingleOrDefault(UnaryExpression expression)
        {
            return (t, q) => SingleOrDefaultClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression?.Operand });
        }

        public T SingleOrDefaultClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            if (expression != null) { query = query.Where(expression); }
            // This returns the one match or null, and throws when a second match is read.
            return query.Take(2).ToList().SingleOrDefault();
        }

        public Func<Type, object, object> Take(int value)
        {
            return (t, q) => TakeClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, value });
        }

        public TableQuery<T> TakeClause<T>(TableQuery<T> query, int value)
            where T : class, new()
        {
            return query.Take(value);
        }

        public IEnumerable<T> ToEnumerable<T>(TableQuery<T> query)
            where T : class, new()
        {
            // The rows are read with a single ToList and handed to ManageAll. That result is
            // copied into a list, so enumerating it again does not run the query again.
            return Container.ManageAll(query.ToList()).ToList();
        }

        public Func<Type, object, object> Where(UnaryExpression expression)
        {
            // Unlike Any or First, Where always has a predicate, so Operand is read without a null
            // check.
            return (t, q) => WhereClauseMethod.MakeGenericMethod(t).Invoke(this, new[] { q, expression.Operand });
        }

        public TableQuery<T> WhereClause<T>(TableQuery<T> query, Expression<Func<T, bool>> expression)
            where T : class, new()
        {
            return query.Where(expression);
        }
    }
}
