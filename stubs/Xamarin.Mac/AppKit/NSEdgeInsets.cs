// Stand-in for AppKit.NSEdgeInsets: distances from the four edges of a rectangle.
using System;

namespace AppKit
{
	public struct NSEdgeInsets : IEquatable<NSEdgeInsets>
	{
		public nfloat Top;
		public nfloat Left;
		public nfloat Bottom;
		public nfloat Right;

		public NSEdgeInsets(nfloat top, nfloat left, nfloat bottom, nfloat right)
		{
			Top = top;
			Left = left;
			Bottom = bottom;
			Right = right;
		}

		public bool Equals(NSEdgeInsets other) =>
			Top == other.Top && Left == other.Left && Bottom == other.Bottom && Right == other.Right;

		public override bool Equals(object obj) => obj is NSEdgeInsets other && Equals(other);

		public override int GetHashCode() => HashCode.Combine(Top, Left, Bottom, Right);
	}
}
