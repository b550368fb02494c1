// Stand-in for Foundation.NSArray: an immutable list of objects.
using System;
using System.Collections.Generic;
using ObjCRuntime;

namespace Foundation
{
	public partial class NSArray : NSObject
	{
		readonly NSObject[] items;

		internal NSArray(params NSObject[] items)
		{
			this.items = items ?? new NSObject[0];
		}

		public nuint Count => (nuint)items.Length;

		/// <summary>The array behind the handle, as T[] (null for a null handle).</summary>
		public static T[] ArrayFromHandle<T>(IntPtr handle) where T : class, INativeObject
		{
			if (!(Runtime.GetNSObject(handle) is NSArray array))
				return null;
			var result = new List<T>();
			foreach (var item in array.items)
				result.Add(item as T);
			return result.ToArray();
		}
	}
}
