// Stand-in for AppKit's NSParagraphStyle: the alignment and line-break mode of a paragraph.
using Foundation;

namespace AppKit
{
	public class NSParagraphStyle : NSObject
	{
		protected NSTextAlignment alignment = NSTextAlignment.Natural;
		protected NSLineBreakMode lineBreakMode = NSLineBreakMode.ByWordWrapping;

		public NSTextAlignment Alignment => alignment;

		public NSLineBreakMode LineBreakMode => lineBreakMode;
	}
}
