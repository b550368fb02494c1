// Stand-in for sqlite-net's TableQuery<T>: a query on one table built up from predicates, raw WHERE fragments,
// ordering, Take and Skip, turned into SQL when it is counted or enumerated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SQLite
{
	/// <summary>
	/// Builds SQL for one table from predicates, raw WHERE fragments, ordering, Take and Skip, with
	/// each call returning a changed copy. Select runs its selector in memory, and a projected
	/// query can only be counted or enumerated.
	/// </summary>
	public class TableQuery<T> : IEnumerable<T>
	{
		private readonly SQLiteConnection _connection;
		private readonly TableMapping _table;
		private readonly Func<IEnumerable<T>> _projection;
		private List<string> _conditions = new List<string>();
		private List<object> _args = new List<object>();
		private List<string> _ordering = new List<string>();
		private int? _limit;
		private int? _offset;

		internal TableQuery(SQLiteConnection connection, TableMapping table)
		{
			_connection = connection;
			_table = table;
		}

		private TableQuery(Func<IEnumerable<T>> projection)
		{
			_projection = projection;
		}

		public TableQuery<T> Where(Expression<Func<T, bool>> predicate)
		{
			var query = Clone();
			var args = new List<object>();
			query._conditions.Add(Compile(predicate.Body, args));
			query._args.AddRange(args);
			return query;
		}

		/// <summary>
		/// Adds a raw SQL WHERE fragment, ANDed with the other conditions.
		/// </summary>
		public TableQuery<T> Constrain(string constraint)
		{
			var query = Clone();
			query._conditions.Add(constraint);
			return query;
		}

		public TableQuery<T> OrderBy<TValue>(Expression<Func<T, TValue>> orderExpr) => AddOrdering(orderExpr, " ASC");

		public TableQuery<T> OrderByDescending<TValue>(Expression<Func<T, TValue>> orderExpr) => AddOrdering(orderExpr, " DESC");

		public TableQuery<T> Take(int n)
		{
			var query = Clone();
			query._limit = n;
			return query;
		}

		public TableQuery<T> Skip(int n)
		{
			var query = Clone();
			query._offset = n;
			return query;
		}

		public int Count()
		{
			if (_projection != null)
			{
				return _projection().Count();
			}

			var inner = "SELECT 1 FROM " + TableMapping.Quote(_table.TableName) + WhereSql() + LimitSql();
			return _connection.ExecuteScalar<int>("SELECT COUNT(*) FROM (" + inner + ")", _args.ToArray());
		}

		public int Count(Expression<Func<T, bool>> predicate) => Where(predicate).Count();

		/// <summary>
		/// The projection runs in memory over the rows this query reads.
		/// </summary>
		public TableQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector)
		{
			var select = selector.Compile();
			return new TableQuery<TResult>(() => this.AsEnumerable().Select(select).ToList());
		}

		public IEnumerator<T> GetEnumerator()
		{
			if (_projection != null)
			{
				return _projection().GetEnumerator();
			}

			var sql = "SELECT * FROM " + TableMapping.Quote(_table.TableName) + WhereSql() +
				(_ordering.Count > 0 ? " ORDER BY " + string.Join(", ", _ordering) : string.Empty) + LimitSql();
			return _connection.Query<T>(_table, sql, _args.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		private TableQuery<T> AddOrdering<TValue>(Expression<Func<T, TValue>> orderExpr, string direction)
		{
			var query = Clone();
			query._ordering.Add(ColumnOf(orderExpr.Body) + direction);
			return query;
		}

		private TableQuery<T> Clone()
		{
			if (_projection != null)
			{
				throw new NotSupportedException("A projected query can only be enumerated or counted.");
			}

			var query = (TableQuery<T>)MemberwiseClone();
			query._conditions = new List<string>(_conditions);
			query._args = new List<object>(_args);
			query._ordering = new List<string>(_ordering);
			return query;
		}

		private string WhereSql() =>
			_conditions.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", _conditions.Select(c => "(" + c + ")"));

		private string LimitSql() =>
			_limit == null && _offset == null ? string.Empty : $" LIMIT {_limit ?? -1} OFFSET {_offset ?? 0}";

		private static string ColumnOf(Expression expression)
		{
			while (expression is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
			{
				expression = unary.Operand;
			}

			if (expression is MemberExpression member && UsesRow(member))
			{
				// The column is named by the property name. sqlite-net looks up the mapped column
				// instead, so a name given by a Column attribute is not used here.
				return TableMapping.Quote(member.Member.Name);
			}

			throw new NotSupportedException("Cannot order by: " + expression);
		}

		/// <summary>
		/// Turns a predicate into SQL. Parts that do not read the row are evaluated here and bound
		/// as parameters.
		/// </summary>
		private static string Compile(Expression expression, List<object> args)
		{
			if (!UsesRow(expression))
			{
				args.Add(Expression.Lambda(expression).Compile().DynamicInvoke());
				return "?";
			}

			switch (expression)
			{
				case BinaryExpression binary:
					return CompileBinary(binary, args);
				case UnaryExpression unary when unary.NodeType == ExpressionType.Not:
					return "NOT (" + Compile(unary.Operand, args) + ")";
				case UnaryExpression unary when unary.NodeType == ExpressionType.Convert:
					return Compile(unary.Operand, args);
				case MemberExpression member when member.Expression is ParameterExpression || member.Expression is UnaryExpression:
					return ColumnOf(member);
				case MethodCallExpression call when call.Object != null && call.Object.Type == typeof(string) && call.Arguments.Count == 1:
					var column = Compile(call.Object, args);
					var value = Compile(call.Arguments[0], args);
					switch (call.Method.Name)
					{
						case nameof(string.StartsWith):
							var again = value == "?" ? Compile(call.Arguments[0], args) : value;
							return $"substr({column}, 1, length({value})) = {again}";
						case nameof(string.Contains):
							return $"instr({column}, {value}) > 0";
					}
					break;
			}

			// Only comparisons, &&, ||, !, casts, columns, and one-argument string StartsWith and
			// Contains compile here. Any other row-reading expression throws
			// NotSupportedException, even calls such as Equals, ToLower or EndsWith, which
			// sqlite-net translates.
			throw new NotSupportedException("Cannot compile: " + expression);
		}

		private static string CompileBinary(BinaryExpression binary, List<object> args)
		{
			string op;
			switch (binary.NodeType)
			{
				case ExpressionType.Equal: op = "="; break;
				case ExpressionType.NotEqual: op = "<>"; break;
				case ExpressionType.LessThan: op = "<"; break;
				case ExpressionType.LessThanOrEqual: op = "<="; break;
				case ExpressionType.GreaterThan: op = ">"; break;
				case ExpressionType.GreaterThanOrEqual: op = ">="; break;
				case ExpressionType.AndAlso: op = "AND"; break;
				case ExpressionType.OrElse: op = "OR"; break;
				default: throw new NotSupportedException("Cannot compile: " + binary);
			}

			if (op == "=" || op == "<>")
			{
				var nullSide = IsNull(binary.Right) ? binary.Left : IsNull(binary.Left) ? binary.Right : null;
				if (nullSide != null)
				{
					return Compile(nullSide, args) + (op == "=" ? " IS NULL" : " IS NOT NULL");
				}
			}

			var left = Compile(binary.Left, args);
			var right = Compile(binary.Right, args);
			return "(" + left + " " + op + " " + right + ")";
		}

		private static bool IsNull(Expression expression) =>
			!UsesRow(expression) && Expression.Lambda(expression).Compile().DynamicInvoke() == null;

		private static bool UsesRow(Expression expression)
		{
			var finder = new ParameterFinder();
			finder.Visit(expression);
			return finder.Found;
		}

		private class ParameterFinder : ExpressionVisitor
		{
			public bool Found { get; private set; }

			protected override Expression VisitParameter(ParameterExpression node)
			{
				Found = true;
				return node;
			}
		}
	}
}
