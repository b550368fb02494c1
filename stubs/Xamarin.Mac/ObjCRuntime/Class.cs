// Stand-in for ObjCRuntime.Class: a native class; its handle is a stable number per class name.
using System;

namespace ObjCRuntime
{
	public class Class
	{
		/// <summary>Whether a failed native init throws; the stand-in's inits do not fail.</summary>
		public static bool ThrowOnInitFailure { get; set; } = true;

		public static IntPtr GetHandle(string name) => Selector.GetHandle("class:" + name);
	}
}
