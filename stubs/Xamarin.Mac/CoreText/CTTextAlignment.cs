// Stand-in for CoreText.CTTextAlignment: paragraph alignment.
namespace CoreText
{
	public enum CTTextAlignment : byte
	{
		Left = 0,
		Right = 1,
		Center = 2,
		Justified = 3,
		Natural = 4,
	}
}
