// Stand-in for ObjCRuntime.Runtime: maps the stand-in's handles back to their managed objects.
using System;
using System.Collections.Generic;
using System.Threading;
using Foundation;

namespace ObjCRuntime
{
	public static class Runtime
	{
		static readonly object gate = new object();
		static readonly Dictionary<IntPtr, WeakReference<NSObject>> objects = new Dictionary<IntPtr, WeakReference<NSObject>>();
		static long lastHandle;

		internal static IntPtr NewHandle() => new IntPtr(Interlocked.Increment(ref lastHandle));

		internal static void Register(NSObject obj)
		{
			lock (gate)
				objects[obj.Handle] = new WeakReference<NSObject>(obj);
		}

		internal static void Unregister(IntPtr handle)
		{
			lock (gate)
				objects.Remove(handle);
		}

		/// <summary>
		/// Gives null for any handle never registered or already collected, where Xamarin.Mac would
		/// make a managed wrapper for a live native object.
		/// </summary>
		public static NSObject GetNSObject(IntPtr ptr)
		{
			if (ptr == IntPtr.Zero)
				return null;
			lock (gate)
				return objects.TryGetValue(ptr, out var weak) && weak.TryGetTarget(out var obj) ? obj : null;
		}

		public static T GetNSObject<T>(IntPtr ptr) where T : NSObject => GetNSObject(ptr) as T;
	}
}
