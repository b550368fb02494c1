using System;

namespace ElneTia.Extensions
{
    public static class ComparableExtensions
    {
        /// <summary>
        /// True when x and y differ by less than precision.
        /// </summary>
        public static bool Almost(this float x, float y, float precision = .001f)
        {
            return Math.Abs(x - y) < precision;
        }

        /// <summary>
        /// The value limited to the range min..max (both ends included).
        /// </summary>
        public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }

        /// <summary>
        /// True when the value lies within min..max (both ends included).
        /// </summary>
        public static bool IsBetween<T>(this T value, T min, T max) where T : IComparable<T>
        {
            return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
        }
    }
}
