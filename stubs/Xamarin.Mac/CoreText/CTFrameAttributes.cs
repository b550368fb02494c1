// Stand-in for CoreText.CTFrameAttributes: options for framing text (the code passes none).
namespace CoreText
{
	public class CTFrameAttributes
	{
	}
}
