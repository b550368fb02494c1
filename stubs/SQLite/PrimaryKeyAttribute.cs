// Stand-in for sqlite-net's PrimaryKeyAttribute: marks the property that holds a table's primary key.
using System;

namespace SQLite
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}
}
