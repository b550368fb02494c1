/*
 * Maps a sequence to the positions of its items as NSNumber values, e.g. three items give 0, 1, 2;
 * null gives an empty array.
 */
using System.Collections;
using System.Collections.Generic;
using Foundation;

namespace ElneTia.Mac.Extensions
{
	public static class Conversion
	{
		public static NSNumber[] ToIndexes(this IEnumerable items)
		{
			if (items == null) return new NSNumber[0];

			var result = new List<NSNumber>();
			var count = 0;
			foreach (var _ in items) result.Add(NSNumber.FromInt32(count++));

			return result.ToArray();
		}
	}
}
