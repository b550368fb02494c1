// Stand-in for AppKit's additions to NSString: size estimates from the attributes' font.
using AppKit;
using CoreGraphics;

namespace Foundation
{
	public partial class NSString
	{
		public CGSize StringSize(NSStringAttributes attributes)
		{
			var font = attributes?.Font;
			return TextMeasure.Measure(value, font != null ? (double)font.PointSize : TextMeasure.DefaultPointSize, 0);
		}
	}
}
