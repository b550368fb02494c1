// Stand-in for WebKit.WKScriptMessage: a message a page's script posts to a handler (no member is read).
using Foundation;

namespace WebKit
{
	public class WKScriptMessage : NSObject
	{
	}
}
