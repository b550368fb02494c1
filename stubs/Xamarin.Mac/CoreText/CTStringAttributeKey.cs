// Stand-in for CoreText.CTStringAttributeKey: attribute names CoreText reads from attributed strings.
using Foundation;

namespace CoreText
{
	public static class CTStringAttributeKey
	{
		/// <summary>The same name AppKit uses for its font attribute: the two are interchangeable.</summary>
		public static readonly NSString Font = new NSString("NSFont");
	}
}
