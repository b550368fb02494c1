// Stand-in for WebKit.WKWebViewConfiguration: the settings a web view is made with.
using Foundation;

namespace WebKit
{
	public class WKWebViewConfiguration : NSObject
	{
		public WKUserContentController UserContentController { get; set; } = new WKUserContentController();
	}
}
