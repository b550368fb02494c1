// Stand-in for AppKit's NSStringAttributeKey: the names attributed strings keep their attributes under.
using Foundation;

namespace AppKit
{
	public static class NSStringAttributeKey
	{
		// Same names as CoreText's keys, so both sides read each other's attributes.
		public static readonly NSString Font = new NSString("NSFont");
		public static readonly NSString ForegroundColor = new NSString("NSColor");
		internal static readonly NSString BackgroundColor = new NSString("NSBackgroundColor");
		internal static readonly NSString StrokeColor = new NSString("NSStrokeColor");
		internal static readonly NSString ParagraphStyle = new NSString("NSParagraphStyle");
		public static readonly NSString UnderlineStyle = new NSString("NSUnderline");
		internal static readonly NSString UnderlineColor = new NSString("NSUnderlineColor");
	}
}
