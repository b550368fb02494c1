/*
 * A text label preset to light grey, 12-point SFUIDisplay-Bold, showing the given text.
 */
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.ViewElements
{
	public class ProfileLabel : TextBlock
	{
		public ProfileLabel(string text) 
		{
			StringValue = text;
			TextColor = Colors.GreyLight;
			FontSize = 12;
			FontFamily = "SFUIDisplay-Bold";
		}
	}
}
