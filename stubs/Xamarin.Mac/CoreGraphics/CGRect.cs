// Stand-in for CoreGraphics.CGRect: a rectangle (origin and size) with its geometry computed for real.
using System;

namespace CoreGraphics
{
	[Serializable]
	public struct CGRect : IEquatable<CGRect>
	{
		public static readonly CGRect Empty;

		public CGPoint Location { get; set; }
		public CGSize Size { get; set; }

		public CGRect(CGPoint location, CGSize size)
		{
			Location = location;
			Size = size;
		}

		public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) : this(new CGPoint(x, y), new CGSize(width, height))
		{
		}

		public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height)
		{
		}

		public CGRect(float x, float y, float width, float height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height)
		{
		}

		public nfloat X
		{
			get => Location.X;
			set => Location = new CGPoint(value, Location.Y);
		}

		public nfloat Y
		{
			get => Location.Y;
			set => Location = new CGPoint(Location.X, value);
		}

		public nfloat Width
		{
			get => Size.Width;
			set => Size = new CGSize(value, Size.Height);
		}

		public nfloat Height
		{
			get => Size.Height;
			set => Size = new CGSize(Size.Width, value);
		}

		public nfloat Left => X;
		public nfloat Top => Y;
		public nfloat Right => X + Width;
		public nfloat Bottom => Y + Height;

		nfloat MinX => Width < 0 ? X + Width : X;
		nfloat MinY => Height < 0 ? Y + Height : Y;
		nfloat MaxX => Width < 0 ? X : X + Width;
		nfloat MaxY => Height < 0 ? Y : Y + Height;

		public nfloat GetMinX() => MinX;
		public nfloat GetMidX() => (MinX + MaxX) / 2;
		public nfloat GetMaxX() => MaxX;
		public nfloat GetMinY() => MinY;
		public nfloat GetMidY() => (MinY + MaxY) / 2;
		public nfloat GetMaxY() => MaxY;

		public bool Contains(CGPoint point) =>
			point.X >= MinX && point.X < MaxX && point.Y >= MinY && point.Y < MaxY;

		public bool IntersectsWith(CGRect rect) =>
			rect.MinX < MaxX && MinX < rect.MaxX && rect.MinY < MaxY && MinY < rect.MaxY;

		/// <summary>Returns a copy shrunk by x on the left and right and by y on the top and bottom.</summary>
		public CGRect Inset(nfloat x, nfloat y) => new CGRect(X + x, Y + y, Width - 2 * x, Height - 2 * y);

		/// <summary>Cuts the rectangle in two: slice is the amount next to the edge, remainder the rest.</summary>
		public void Divide(nfloat amount, CGRectEdge fromEdge, out CGRect slice, out CGRect remainder)
		{
			var x = MinX;
			var y = MinY;
			var w = MaxX - MinX;
			var h = MaxY - MinY;
			var horizontal = fromEdge == CGRectEdge.MinXEdge || fromEdge == CGRectEdge.MaxXEdge;
			amount = (nfloat)Math.Max(0, Math.Min(amount, horizontal ? w : h));
			switch (fromEdge)
			{
				case CGRectEdge.MinXEdge:
					slice = new CGRect(x, y, amount, h);
					remainder = new CGRect(x + amount, y, w - amount, h);
					break;
				case CGRectEdge.MaxXEdge:
					slice = new CGRect(x + w - amount, y, amount, h);
					remainder = new CGRect(x, y, w - amount, h);
					break;
				case CGRectEdge.MinYEdge:
					slice = new CGRect(x, y, w, amount);
					remainder = new CGRect(x, y + amount, w, h - amount);
					break;
				default:
					slice = new CGRect(x, y + h - amount, w, amount);
					remainder = new CGRect(x, y, w, h - amount);
					break;
			}
		}

		public static CGRect Intersect(CGRect a, CGRect b)
		{
			if (!a.IntersectsWith(b))
				return Empty;
			var minX = (nfloat)Math.Max(a.MinX, b.MinX);
			var minY = (nfloat)Math.Max(a.MinY, b.MinY);
			return new CGRect(minX, minY, (nfloat)Math.Min(a.MaxX, b.MaxX) - minX, (nfloat)Math.Min(a.MaxY, b.MaxY) - minY);
		}

		public static CGRect Union(CGRect a, CGRect b)
		{
			var minX = (nfloat)Math.Min(a.MinX, b.MinX);
			var minY = (nfloat)Math.Min(a.MinY, b.MinY);
			return new CGRect(minX, minY, (nfloat)Math.Max(a.MaxX, b.MaxX) - minX, (nfloat)Math.Max(a.MaxY, b.MaxY) - minY);
		}

		public static bool operator ==(CGRect l, CGRect r) => l.Location == r.Location && l.Size == r.Size;
		public static bool operator !=(CGRect l, CGRect r) => !(l == r);

		public bool Equals(CGRect other) => this == other;
		public override bool Equals(object obj) => obj is CGRect r && this == r;
		public override int GetHashCode() => HashCode.Combine(Location, Size);
		public override string ToString() => $"{{X={X},Y={Y},Width={Width},Height={Height}}}";
	}
}
