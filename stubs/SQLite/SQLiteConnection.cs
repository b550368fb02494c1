// Stand-in for sqlite-net's SQLiteConnection: one open database file, its statements, row mapping and
// transactions, with every native call handed on to SQLitePCLRaw.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SQLitePCL;

namespace SQLite
{
	public class SQLiteConnection : IDisposable
	{
		private readonly sqlite3 _handle;
		private readonly bool _storeDateTimeAsTicks;
		private readonly Dictionary<Type, TableMapping> _mappings = new Dictionary<Type, TableMapping>();

		static SQLiteConnection()
		{
			Batteries_V2.Init();
		}

		public SQLiteConnection(string databasePath, bool storeDateTimeAsTicks = true)
		{
			var flags = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex;
			var result = raw.sqlite3_open_v2(databasePath, out _handle, (int)flags, null);
			if (result != raw.SQLITE_OK)
			{
				var message = _handle == null ? "Could not open database file: " + databasePath : raw.sqlite3_errmsg(_handle).utf8_to_string();
				_handle?.Dispose();
				throw new SQLiteException(result, message);
			}

			_storeDateTimeAsTicks = storeDateTimeAsTicks;
		}

		public bool IsInTransaction { get; private set; }

		public IEnumerable<TableMapping> TableMappings
		{
			get
			{
				lock (_mappings)
				{
					return _mappings.Values.ToArray();
				}
			}
		}

		public TableMapping GetMapping(Type type)
		{
			lock (_mappings)
			{
				if (!_mappings.TryGetValue(type, out var mapping))
				{
					// A new mapping takes the type's name as the table and every public readable
					// and writable property as a column, reading only PrimaryKey, where sqlite-net
					// also honours its Table, Column, Ignore and AutoIncrement attributes.
					mapping = new TableMapping(type);
					_mappings.Add(type, mapping);
				}

				return mapping;
			}
		}

		public TableQuery<T> Table<T>() where T : new()
		{
			return new TableQuery<T>(this, GetMapping(typeof(T)));
		}

		/// <summary>
		/// Runs every statement of the text in turn, each bound to the given arguments, and returns
		/// the rows the last one changed.
		/// </summary>
		public int Execute(string query, params object[] args)
		{
			// The unparsed tail of each prepare becomes the next text to run, so a script of
			// several statements runs in full, where sqlite-net's Execute runs only the first
			// statement of the text.
			var rest = query;
			while (!string.IsNullOrWhiteSpace(rest))
			{
				Check(raw.sqlite3_prepare_v2(_handle, rest, out var statement, out rest));
				if (statement == null)
				{
					continue;
				}

				using (statement)
				{
					Bind(statement, args);
					int step;
					while ((step = raw.sqlite3_step(statement)) == raw.SQLITE_ROW)
					{
					}

					Check(step);
				}
			}

			return raw.sqlite3_changes(_handle);
		}

		public T ExecuteScalar<T>(string query, params object[] args)
		{
			using (var statement = Prepare(query, args))
			{
				var step = raw.sqlite3_step(statement);
				if (step == raw.SQLITE_ROW)
				{
					return (T)ReadColumn(statement, 0, typeof(T));
				}

				Check(step);
				return default;
			}
		}

		internal List<T> Query<T>(TableMapping mapping, string query, object[] args)
		{
			var rows = new List<T>();
			using (var statement = Prepare(query, args))
			{
				var columns = Enumerable.Range(0, raw.sqlite3_column_count(statement))
					.Select(i => mapping.FindColumn(raw.sqlite3_column_name(statement, i).utf8_to_string()))
					.ToArray();
				int step;
				while ((step = raw.sqlite3_step(statement)) == raw.SQLITE_ROW)
				{
					var row = Activator.CreateInstance(mapping.MappedType);
					for (var i = 0; i < columns.Length; i++)
					{
						columns[i]?.SetValue(row, ReadColumn(statement, i, columns[i].PropertyType));
					}

					rows.Add((T)row);
				}

				Check(step);
			}

			return rows;
		}

		public int Insert(object obj)
		{
			var mapping = GetMapping(obj.GetType());
			var columns = mapping.Columns;
			// Every mapped column is written, the key included, and nothing is read back into the
			// object, where sqlite-net leaves out an AutoIncrement key and sets it from the new
			// row id.
			var sql = $"INSERT INTO {TableMapping.Quote(mapping.TableName)} ({string.Join(",", columns.Select(c => TableMapping.Quote(c.Name)))}) " +
				$"VALUES ({string.Join(",", columns.Select(_ => "?"))})";
			return Execute(sql, columns.Select(c => c.GetValue(obj)).ToArray());
		}

		public int Update(object obj)
		{
			var mapping = GetMapping(obj.GetType());
			var key = KeyOf(mapping);
			var columns = mapping.Columns.Where(c => c != key).ToArray();
			var sql = $"UPDATE {TableMapping.Quote(mapping.TableName)} SET {string.Join(",", columns.Select(c => TableMapping.Quote(c.Name) + " = ?"))} " +
				$"WHERE {TableMapping.Quote(key.Name)} = ?";
			return Execute(sql, columns.Select(c => c.GetValue(obj)).Append(key.GetValue(obj)).ToArray());
		}

		public int Delete(object objectToDelete)
		{
			var mapping = GetMapping(objectToDelete.GetType());
			var key = KeyOf(mapping);
			return Execute($"DELETE FROM {TableMapping.Quote(mapping.TableName)} WHERE {TableMapping.Quote(key.Name)} = ?", key.GetValue(objectToDelete));
		}

		public int DeleteAll(TableMapping map)
		{
			return Execute($"DELETE FROM {TableMapping.Quote(map.TableName)}");
		}

		public void BeginTransaction()
		{
			if (IsInTransaction)
			{
				throw new InvalidOperationException("Cannot begin a transaction while already in a transaction.");
			}

			Execute("BEGIN TRANSACTION");
			IsInTransaction = true;
		}

		public void Commit()
		{
			if (IsInTransaction)
			{
				Execute("COMMIT");
				IsInTransaction = false;
			}
		}

		public void Rollback()
		{
			if (IsInTransaction)
			{
				IsInTransaction = false;
				Execute("ROLLBACK");
			}
		}

		/// <summary>
		/// Inside an open transaction the action simply joins it.
		/// </summary>
		public void RunInTransaction(Action action)
		{
			// sqlite-net nests through a savepoint that a failure rolls back on its own; here the
			// exception passes straight up and nothing is undone until the outermost call rolls
			// back.
			if (IsInTransaction)
			{
				action();
				return;
			}

			BeginTransaction();
			try
			{
				action();
				Commit();
			}
			catch
			{
				Rollback();
				throw;
			}
		}

		public void Dispose()
		{
			_handle.Dispose();
		}

		private static PropertyInfo KeyOf(TableMapping mapping) =>
			mapping.PrimaryKey ?? throw new NotSupportedException($"Table {mapping.TableName} has no primary key.");

		private sqlite3_stmt Prepare(string query, object[] args)
		{
			Check(raw.sqlite3_prepare_v2(_handle, query, out var statement));
			Bind(statement, args);
			return statement;
		}

		private void Check(int result)
		{
			if (result != raw.SQLITE_OK && result != raw.SQLITE_DONE && result != raw.SQLITE_ROW)
			{
				throw new SQLiteException(result, raw.sqlite3_errmsg(_handle).utf8_to_string());
			}
		}

		private void Bind(sqlite3_stmt statement, object[] args)
		{
			var count = Math.Min(args?.Length ?? 0, raw.sqlite3_bind_parameter_count(statement));
			for (var i = 0; i < count; i++)
			{
				Check(BindValue(statement, i + 1, args[i]));
			}
		}

		private int BindValue(sqlite3_stmt statement, int index, object value)
		{
			switch (value)
			{
				case null:
					return raw.sqlite3_bind_null(statement, index);
				case string text:
					return raw.sqlite3_bind_text(statement, index, text);
				case bool flag:
					return raw.sqlite3_bind_int(statement, index, flag ? 1 : 0);
				case Enum _:
				case int _:
				case long _:
				case short _:
				case byte _:
				case uint _:
					return raw.sqlite3_bind_int64(statement, index, Convert.ToInt64(value));
				case double _:
				case float _:
				case decimal _:
					return raw.sqlite3_bind_double(statement, index, Convert.ToDouble(value));
				case DateTime date:
					return _storeDateTimeAsTicks
						? raw.sqlite3_bind_int64(statement, index, date.Ticks)
						: raw.sqlite3_bind_text(statement, index, date.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture));
				case DateTimeOffset dateOffset:
					return raw.sqlite3_bind_int64(statement, index, dateOffset.UtcTicks);
				case TimeSpan span:
					return raw.sqlite3_bind_int64(statement, index, span.Ticks);
				case Guid guid:
					return raw.sqlite3_bind_text(statement, index, guid.ToString());
				case byte[] bytes:
					return raw.sqlite3_bind_blob(statement, index, bytes);
				default:
					throw new NotSupportedException("Cannot store type: " + value.GetType());
			}
		}

		private object ReadColumn(sqlite3_stmt statement, int index, Type type)
		{
			var underlying = Nullable.GetUnderlyingType(type);
			if (raw.sqlite3_column_type(statement, index) == raw.SQLITE_NULL)
			{
				return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
			}

			type = underlying ?? type;
			if (type == typeof(string))
			{
				return raw.sqlite3_column_text(statement, index).utf8_to_string();
			}

			if (type == typeof(bool))
			{
				return raw.sqlite3_column_int64(statement, index) != 0;
			}

			if (type.IsEnum)
			{
				return Enum.ToObject(type, raw.sqlite3_column_int64(statement, index));
			}

			if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(uint))
			{
				return Convert.ChangeType(raw.sqlite3_column_int64(statement, index), type, CultureInfo.InvariantCulture);
			}

			if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
			{
				return Convert.ChangeType(raw.sqlite3_column_double(statement, index), type, CultureInfo.InvariantCulture);
			}

			if (type == typeof(DateTime))
			{
				return _storeDateTimeAsTicks
					? new DateTime(raw.sqlite3_column_int64(statement, index))
					: DateTime.Parse(raw.sqlite3_column_text(statement, index).utf8_to_string(), CultureInfo.InvariantCulture);
			}

			if (type == typeof(DateTimeOffset))
			{
				return new DateTimeOffset(raw.sqlite3_column_int64(statement, index), TimeSpan.Zero);
			}

			if (type == typeof(TimeSpan))
			{
				return new TimeSpan(raw.sqlite3_column_int64(statement, index));
			}

			if (type == typeof(Guid))
			{
				return Guid.Parse(raw.sqlite3_column_text(statement, index).utf8_to_string());
			}

			if (type == typeof(byte[]))
			{
				return raw.sqlite3_column_blob(statement, index).ToArray();
			}

			throw new NotSupportedException("Cannot read type: " + type);
		}
	}
}
