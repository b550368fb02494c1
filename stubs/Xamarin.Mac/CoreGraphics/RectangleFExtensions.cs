// Stand-in for CoreGraphics' RectangleFExtensions: the CGRect edge helpers in static form.
using System;

namespace CoreGraphics
{
	public static class RectangleFExtensions
	{
		public static nfloat GetMinX(this CGRect rect) => rect.GetMinX();

		public static nfloat GetMinY(this CGRect rect) => rect.GetMinY();
	}
}
