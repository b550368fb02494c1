// Stand-in for CoreGraphics.CGSize: a width and a height.
using System;

namespace CoreGraphics
{
	[Serializable]
	public struct CGSize : IEquatable<CGSize>
	{
		public static readonly CGSize Empty;

		public nfloat Width { get; set; }
		public nfloat Height { get; set; }

		public CGSize(nfloat width, nfloat height)
		{
			Width = width;
			Height = height;
		}

		public CGSize(double width, double height) : this((nfloat)width, (nfloat)height)
		{
		}

		public CGSize(float width, float height) : this((nfloat)width, (nfloat)height)
		{
		}

		public static bool operator ==(CGSize l, CGSize r) => l.Width == r.Width && l.Height == r.Height;
		public static bool operator !=(CGSize l, CGSize r) => !(l == r);

		public bool Equals(CGSize other) => this == other;
		public override bool Equals(object obj) => obj is CGSize s && this == s;
		public override int GetHashCode() => HashCode.Combine(Width, Height);
		public override string ToString() => $"{{Width={Width}, Height={Height}}}";
	}
}
