// Stand-in for AppKit's NSMutableParagraphStyle: a paragraph style whose settings can be changed.
namespace AppKit
{
	public class NSMutableParagraphStyle : NSParagraphStyle
	{
		public new NSTextAlignment Alignment
		{
			get => alignment;
			set => alignment = value;
		}

		public new NSLineBreakMode LineBreakMode
		{
			get => lineBreakMode;
			set => lineBreakMode = value;
		}
	}
}
