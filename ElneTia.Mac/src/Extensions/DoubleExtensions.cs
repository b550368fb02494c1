/*
 * Formats a double and cuts a trailing ".0", so a formatted "12.0" becomes "12".
 */
using System;

namespace ElneTia.Mac.Extensions
{
	public static class DoubleExtensions
	{
		public static string ToTrimmedString(this double x, string format)
		{
			var str = x.ToString(format);
			if(str.EndsWith(".0", StringComparison.InvariantCulture)) str = str.Substring(0, str.IndexOf('.'));

			return str;
		}

	}
}
