// Stand-in for CoreText.CTLineBreakMode: how lines that do not fit are broken or cut.
namespace CoreText
{
	public enum CTLineBreakMode : byte
	{
		WordWrapping = 0,
		CharWrapping = 1,
		Clipping = 2,
		TruncatingHead = 3,
		TruncatingTail = 4,
		TruncatingMiddle = 5,
	}
}
