// Stand-in for the classic Xamarin.Mac System.nfloat: the native-width floating point type (64-bit here, held as a double).
namespace System
{
	[Serializable]
	public struct nfloat : IComparable, IComparable<nfloat>, IEquatable<nfloat>, IFormattable
	{
		/// <summary>
		/// Always a double in this stub, whereas the real type is a float in 32-bit processes, so
		/// no 32-bit rounding ever happens here.
		/// </summary>
		readonly double v;

		public nfloat(float v) { this.v = v; }
		public nfloat(double v) { this.v = v; }

		public static readonly nfloat MaxValue = new nfloat(double.MaxValue);

		public static implicit operator nfloat(sbyte v) => new nfloat((double)v);
		public static implicit operator nfloat(byte v) => new nfloat((double)v);
		public static implicit operator nfloat(char v) => new nfloat((double)v);
		public static implicit operator nfloat(short v) => new nfloat((double)v);
		public static implicit operator nfloat(ushort v) => new nfloat((double)v);
		public static implicit operator nfloat(int v) => new nfloat((double)v);
		public static implicit operator nfloat(uint v) => new nfloat((double)v);
		public static implicit operator nfloat(long v) => new nfloat((double)v);
		public static implicit operator nfloat(ulong v) => new nfloat((double)v);
		public static implicit operator nfloat(nint v) => new nfloat((double)v);
		public static implicit operator nfloat(nuint v) => new nfloat((double)v);
		public static implicit operator nfloat(float v) => new nfloat(v);
		public static explicit operator nfloat(double v) => new nfloat(v);
		public static explicit operator nfloat(decimal v) => new nfloat((double)v);

		public static implicit operator double(nfloat v) => v.v;
		public static explicit operator float(nfloat v) => (float)v.v;
		public static explicit operator sbyte(nfloat v) => (sbyte)v.v;
		public static explicit operator byte(nfloat v) => (byte)v.v;
		public static explicit operator char(nfloat v) => (char)v.v;
		public static explicit operator short(nfloat v) => (short)v.v;
		public static explicit operator ushort(nfloat v) => (ushort)v.v;
		public static explicit operator int(nfloat v) => (int)v.v;
		public static explicit operator uint(nfloat v) => (uint)v.v;
		public static explicit operator long(nfloat v) => (long)v.v;
		public static explicit operator ulong(nfloat v) => (ulong)v.v;
		public static explicit operator nint(nfloat v) => (nint)v.v;
		public static explicit operator nuint(nfloat v) => (nuint)v.v;
		public static explicit operator decimal(nfloat v) => (decimal)v.v;

		public static nfloat operator +(nfloat v) => v;
		public static nfloat operator -(nfloat v) => new nfloat(-v.v);
		public static nfloat operator ++(nfloat v) => new nfloat(v.v + 1);
		public static nfloat operator --(nfloat v) => new nfloat(v.v - 1);
		public static nfloat operator +(nfloat l, nfloat r) => new nfloat(l.v + r.v);
		public static nfloat operator -(nfloat l, nfloat r) => new nfloat(l.v - r.v);
		public static nfloat operator *(nfloat l, nfloat r) => new nfloat(l.v * r.v);
		public static nfloat operator /(nfloat l, nfloat r) => new nfloat(l.v / r.v);
		public static nfloat operator %(nfloat l, nfloat r) => new nfloat(l.v % r.v);

		public static bool operator ==(nfloat l, nfloat r) => l.v == r.v;
		public static bool operator !=(nfloat l, nfloat r) => l.v != r.v;
		public static bool operator <(nfloat l, nfloat r) => l.v < r.v;
		public static bool operator >(nfloat l, nfloat r) => l.v > r.v;
		public static bool operator <=(nfloat l, nfloat r) => l.v <= r.v;
		public static bool operator >=(nfloat l, nfloat r) => l.v >= r.v;

		public int CompareTo(nfloat other) => v.CompareTo(other.v);

		public int CompareTo(object obj)
		{
			if (obj is nfloat f)
				return v.CompareTo(f.v);
			if (obj == null)
				return 1;
			throw new ArgumentException("Object must be of type nfloat.");
		}

		public bool Equals(nfloat other) => v.Equals(other.v);
		public override bool Equals(object obj) => obj is nfloat f && v.Equals(f.v);
		public override int GetHashCode() => v.GetHashCode();

		public override string ToString() => v.ToString();
		public string ToString(IFormatProvider provider) => v.ToString(provider);
		public string ToString(string format) => v.ToString(format);
		public string ToString(string format, IFormatProvider provider) => v.ToString(format, provider);
	}
}
