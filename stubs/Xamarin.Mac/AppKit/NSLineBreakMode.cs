// Stand-in for AppKit's NSLineBreakMode; the By* aliases are the other spellings the code uses.
namespace AppKit
{
	public enum NSLineBreakMode : ulong
	{
		ByWordWrapping = 0,
		CharWrapping = 1,
		Clipping = 2,
		TruncatingHead = 3,
		TruncatingTail = 4,
		TruncatingMiddle = 5,
		ByClipping = Clipping,
		ByTruncatingTail = TruncatingTail,
	}
}
