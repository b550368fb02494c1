/*
 * Maps each UILineBreakMode value onto the matching AppKit NSLineBreakMode, one to one.
 */
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using static ElneTia.Mac.PaintCode.Base.UILineBreakMode;

namespace ElneTia.Mac.PaintCode.Extensions
{
	public static class NSLineBreakModeExtensions
	{
		public static NSLineBreakMode Convert(this UILineBreakMode lineBreakMode)
		{
			switch (lineBreakMode)
			{
				case WordWrap:
					return NSLineBreakMode.ByWordWrapping;
				case CharacterWrap:
					return NSLineBreakMode.CharWrapping;
				case Clip:
					return NSLineBreakMode.Clipping;
				case HeadTruncation:
					return NSLineBreakMode.TruncatingHead;
				case TailTruncation:
					return NSLineBreakMode.TruncatingTail;
				case MiddleTruncation:
					return NSLineBreakMode.TruncatingMiddle;
				// Any other value, including one cast from an undefined number, falls back to
				// Clipping, the same result as Clip.
				default:
					return NSLineBreakMode.Clipping;
			}
		}
	}
}
