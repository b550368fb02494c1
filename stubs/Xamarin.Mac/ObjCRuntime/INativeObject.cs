// Stand-in for ObjCRuntime.INativeObject: an object that has a native handle.
using System;

namespace ObjCRuntime
{
	public interface INativeObject
	{
		IntPtr Handle { get; }
	}
}
