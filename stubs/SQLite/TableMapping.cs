// Stand-in for sqlite-net's TableMapping: how one class maps onto a table (its name, its columns, its primary key).
using System;
using System.Linq;
using System.Reflection;

namespace SQLite
{
	public class TableMapping
	{
		public TableMapping(Type type)
		{
			MappedType = type;
			TableName = type.Name;
			Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
				.ToArray();
			PrimaryKey = Columns.FirstOrDefault(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);
		}

		public Type MappedType { get; }

		public string TableName { get; }

		internal PropertyInfo[] Columns { get; }

		internal PropertyInfo PrimaryKey { get; }

		internal PropertyInfo FindColumn(string name) =>
			Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

		internal static string Quote(string name) => "\"" + name + "\"";
	}
}
