/*
 * Builds a mutable attributed string from plain text, using the attribute dictionary of the given
 * attributes.
 */
using AppKit;
using Foundation;

namespace ElneTia.Mac.Extensions
{
	public static class StringExtensions
	{
		public static NSMutableAttributedString ToMutableAttributedString(this string @string, NSStringAttributes attributes)
		{
			return new NSMutableAttributedString(@string, attributes.Dictionary);
		}
	}
}
