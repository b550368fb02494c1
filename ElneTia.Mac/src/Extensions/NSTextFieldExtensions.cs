using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace ElneTia.Mac.Extensions
{
	public static class NSTextFieldExtensions
	{
		/// <summary>
		/// Bisects the bold system font size between minFontSize and maxFontSize until the text fits
		/// the field width.
		/// </summary>
		public static void AdjustTextToFitWidth(this NSTextField textField, float maxFontSize = 128, float minFontSize = 12,
			float widthEpsilon = 10, float fontEpsilon = 2)
		{
			var bounds = textField.Bounds;
			var str = new NSString(textField.StringValue ?? "");

			var size = maxFontSize;
			float lastUnderSize = minFontSize;
			float lastOverSize = maxFontSize;
			var textSize = new CGSize(nfloat.MaxValue, nfloat.MaxValue);

			// Setting textSize.Width to 0 ends the loop.
			while (textSize.Width > bounds.Width)
			{
				using (var font = NSFont.BoldSystemFontOfSize(size))
				{
					textSize = str.StringSize(new NSStringAttributes {Font = font});

					// Break if we're pretty sure we're as small as we can get.
					if (size <= minFontSize + fontEpsilon)
					{
						size = minFontSize;
						textSize.Width = 0;
					}
					else if (textSize.Width > bounds.Width)
					{
						// Make it smaller.
						lastOverSize = size;
						// With the defaults, a first measure that is too wide gives (128 + 12) / 2
						// = 70.
						size = (lastOverSize + lastUnderSize) / 2f;
					}
					// Break if we're pretty sure we're as big as we can get.
					else if (size >= maxFontSize - fontEpsilon)
					{
						size = maxFontSize;
						textSize.Width = 0;
					}
					else if (textSize.Width < bounds.Width - widthEpsilon && lastOverSize - size > fontEpsilon)
					{
						// Make it bigger.
						lastUnderSize = size;
						size = (lastOverSize + lastUnderSize) / 2f;
						textSize.Width = nfloat.MaxValue;
					}
				}
			}

			// The size is floored, so 37.6 gives 37.
			textField.Font = NSFont.BoldSystemFontOfSize((float)Math.Floor(size));
		}
	}
}
