// Stand-in for ObjCRuntime.NativeHandle: an object's native handle as the handle constructors take it.
// Only the handle's way back to IntPtr is implicit, so a number literal never selects a handle constructor.
using System;

namespace ObjCRuntime
{
	public readonly struct NativeHandle
	{
		readonly IntPtr handle;

		public NativeHandle(IntPtr handle)
		{
			this.handle = handle;
		}

		public static implicit operator IntPtr(NativeHandle value) => value.handle;
	}
}
