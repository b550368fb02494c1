// Stand-in for ObjCRuntime.Selector: a method name; its handle is a stable number per name.
using System;
using System.Collections.Generic;

namespace ObjCRuntime
{
	public class Selector : INativeObject
	{
		static readonly Dictionary<string, IntPtr> handles = new Dictionary<string, IntPtr>();

		public Selector(string name)
		{
			Name = name;
			Handle = GetHandle(name);
		}

		public string Name { get; }
		public IntPtr Handle { get; }

		public static IntPtr GetHandle(string name)
		{
			lock (handles)
			{
				if (!handles.TryGetValue(name, out var handle))
					handles[name] = handle = Runtime.NewHandle();
				return handle;
			}
		}
	}
}
