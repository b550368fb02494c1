// Stand-in for WebKit.WKUserScript: a script injected into a web view's pages.
using Foundation;

namespace WebKit
{
	public class WKUserScript : NSObject
	{
		public WKUserScript(NSString source, WKUserScriptInjectionTime injectionTime, bool isForMainFrameOnly)
		{
			Source = source;
			InjectionTime = injectionTime;
			IsForMainFrameOnly = isForMainFrameOnly;
		}

		internal NSString Source { get; }
		internal WKUserScriptInjectionTime InjectionTime { get; }
		internal bool IsForMainFrameOnly { get; }
	}
}
