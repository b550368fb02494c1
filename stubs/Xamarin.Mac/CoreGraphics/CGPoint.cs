// Stand-in for CoreGraphics.CGPoint: a point in a two-dimensional coordinate system.
using System;

namespace CoreGraphics
{
	[Serializable]
	public struct CGPoint : IEquatable<CGPoint>
	{
		public static readonly CGPoint Empty;

		public nfloat X { get; set; }
		public nfloat Y { get; set; }

		public CGPoint(nfloat x, nfloat y)
		{
			X = x;
			Y = y;
		}

		public CGPoint(double x, double y) : this((nfloat)x, (nfloat)y)
		{
		}

		public CGPoint(float x, float y) : this((nfloat)x, (nfloat)y)
		{
		}

		public static bool operator ==(CGPoint l, CGPoint r) => l.X == r.X && l.Y == r.Y;
		public static bool operator !=(CGPoint l, CGPoint r) => !(l == r);

		public bool Equals(CGPoint other) => this == other;
		public override bool Equals(object obj) => obj is CGPoint p && this == p;
		public override int GetHashCode() => HashCode.Combine(X, Y);
		public override string ToString() => $"{{X={X}, Y={Y}}}";
	}
}
