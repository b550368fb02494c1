// Stand-in for sqlite-net's SQLiteException: an error result from the native library, with its code and message.
using System;

namespace SQLite
{
	public class SQLiteException : Exception
	{
		public SQLiteException(int result, string message) : base(message)
		{
			Result = result;
		}

		public int Result { get; }
	}
}
