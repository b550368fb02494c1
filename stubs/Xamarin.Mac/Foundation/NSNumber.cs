// Stand-in for Foundation.NSNumber: a boxed number.
using System;

namespace Foundation
{
	public class NSNumber : NSObject
	{
		/// <summary>
		/// Kept as a double, so nint values past 2^53 round here; the real class keeps them exact.
		/// </summary>
		readonly double value;

		public NSNumber(int value)
		{
			this.value = value;
		}

		public NSNumber(nint value)
		{
			this.value = value;
		}

		public static NSNumber FromInt32(int value) => new NSNumber(value);

		public int Int32Value => (int)value;

		public override bool Equals(object obj) => obj is NSNumber n && n.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public override string ToString() => value.ToString();
	}
}
