using AppKit;
using ElneTia.Mac.PaintCode.Base;
using static ElneTia.Mac.PaintCode.Base.UILineBreakMode;

namespace ElneTia.Mac.PaintCode.Extensions
{
	public static class NSLineBreakModeExtensions
	{
		/// <summary>
		/// Any value without its own case falls back to clipping, the same as Clip.
		/// </summary>
		public static NSLineBreakMode Convert(UILineBreakMode lineBreakMode)
		{
			switch (lineBreakMode)
			{
				case ByWordWrapping:
					return NSLineBreakMode.ByWordWrapping;
				case ByCharWrapping:
					return NSLineBreakMode.CharWrapping;
				case Clip:
					return NSLineBreakMode.Clipping;
				case TruncateHead:
					return NSLineBreakMode.TruncatingHead;
				case TruncateTail:
					return NSLineBreakMode.TruncatingTail;
				case TruncateMiddle:
					return NSLineBreakMode.TruncatingMiddle;
				default:
					return NSLineBreakMode.Clipping;
			}
		}
	}
}
