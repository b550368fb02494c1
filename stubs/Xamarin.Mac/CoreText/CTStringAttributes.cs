// Stand-in for CoreText.CTStringAttributes: typed access to an attributed string's CoreText attributes.
// The font goes into Dictionary as the equivalent NSFont, under the name both frameworks share.
using AppKit;
using CoreGraphics;
using Foundation;

namespace CoreText
{
	public class CTStringAttributes
	{
		CTFont font;

		public CTStringAttributes()
		{
			Dictionary = new NSMutableDictionary();
		}

		public NSDictionary Dictionary { get; }

		public CTFont Font
		{
			get => font;
			set
			{
				font = value;
				((NSMutableDictionary)Dictionary)[CTStringAttributeKey.Font] = value == null ? null : NSFont.FromFontName(value.PostScriptName, value.Size);
			}
		}

		public CGColor ForegroundColor { get; set; }

		public CTParagraphStyle ParagraphStyle { get; set; }
	}
}
