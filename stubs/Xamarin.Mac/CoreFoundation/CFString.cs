// Stand-in for CoreFoundation.CFString: an immutable string with a handle that maps back to it.
using System;
using Foundation;
using ObjCRuntime;

namespace CoreFoundation
{
	public class CFString : INativeObject, IDisposable
	{
		// CFString and NSString are the same object on macOS, so the handle is that of an NSString.
		readonly NSString str;

		public CFString(string str)
		{
			this.str = new NSString(str);
		}

		public IntPtr Handle => str.Handle;

		public override string ToString() => str.ToString();

		public void Dispose() => str.Dispose();
	}
}
