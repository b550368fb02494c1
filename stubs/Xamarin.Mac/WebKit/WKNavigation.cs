// Stand-in for WebKit.WKNavigation: the token for a page load.
using Foundation;

namespace WebKit
{
	public class WKNavigation : NSObject
	{
	}
}
