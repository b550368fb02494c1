// Stand-in for Foundation.NSString: an immutable string object. AppKit's drawing additions live in AppKit/.
using System;
using System.Collections.Generic;
using ObjCRuntime;

namespace Foundation
{
	public partial class NSString : NSObject, IComparable<NSString>
	{
		static readonly HashSet<NSString> natives = new HashSet<NSString>(ReferenceEqualityComparer.Instance);

		public static readonly NSString Empty = new NSString(string.Empty);

		readonly string value;

		public NSString(string str)
		{
			value = str ?? throw new ArgumentNullException(nameof(str));
		}

		public nint Length => value.Length;

		public static implicit operator string(NSString str) => str?.value;
		public static explicit operator NSString(string str) => str == null ? null : new NSString(str);

		public static string FromHandle(IntPtr usrhandle) => Runtime.GetNSObject(usrhandle)?.ToString();

		/// <summary>Makes a string object kept alive until ReleaseNative, and returns its handle.</summary>
		public static IntPtr CreateNative(string str)
		{
			if (str == null)
				return IntPtr.Zero;
			// Unlike Xamarin.Mac, which returns a retained native string, this makes a managed
			// NSString and holds it in natives until ReleaseNative.
			var ns = new NSString(str);
			lock (natives)
				natives.Add(ns);
			return ns.Handle;
		}

		public static void ReleaseNative(IntPtr handle)
		{
			if (Runtime.GetNSObject(handle) is NSString ns)
				lock (natives)
					natives.Remove(ns);
		}

		public int CompareTo(NSString other) => string.CompareOrdinal(value, other?.value);

		public static bool operator ==(NSString a, NSString b) => ReferenceEquals(a, b) || (a is object && b is object && a.value == b.value);
		public static bool operator !=(NSString a, NSString b) => !(a == b);

		public override bool Equals(object obj) => obj is NSString s && s.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public override string ToString() => value;
	}
}
