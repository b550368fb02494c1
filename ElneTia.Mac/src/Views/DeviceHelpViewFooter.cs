/*
 * A footer that holds a single light outlined Close button, pinned to the footer's left, top and
 * bottom edges, so the footer's height follows the button's.
 */
using AppKit;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.Views
{
    public class DeviceHelpViewFooter : Controls.Base.View
    {
	    public NSButton CloseButton { get; } = new OutlinedButton {
			Style = OutlineButtonStyle.Light,
			Title = "Close",
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public DeviceHelpViewFooter()
		{
			AddSubview(CloseButton);

		    this.AddConstraints(
                CloseButton.WithSameLeft(this),
                CloseButton.WithSameTop(this),
                CloseButton.WithSameBottom(this)
            );
	    }
    }
}
