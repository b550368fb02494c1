// Stand-in for CoreText.CTParagraphStyleSettings: the settings a paragraph style is made from.
namespace CoreText
{
	public class CTParagraphStyleSettings
	{
		public CTTextAlignment? Alignment { get; set; }

		public CTLineBreakMode? LineBreakMode { get; set; }
	}
}
