// Stand-in for Foundation.NSRange: a location and a length.
using System;

namespace Foundation
{
	public struct NSRange : IEquatable<NSRange>
	{
		public nint Location;
		public nint Length;

		public NSRange(nint start, nint len)
		{
			Location = start;
			Length = len;
		}

		public bool Equals(NSRange other) => Location == other.Location && Length == other.Length;
		public override bool Equals(object obj) => obj is NSRange r && Equals(r);
		public override int GetHashCode() => HashCode.Combine(Location, Length);
		public override string ToString() => $"[Location={Location}, Length={Length}]";
	}
}
