// Stand-in for WebKit.WKWebView: a web view that keeps the page it was given; no page is rendered or run.
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using Foundation;

namespace WebKit
{
	public class WKWebView : NSView
	{
		public WKWebView(CGRect frame, WKWebViewConfiguration configuration) : base(frame)
		{
			Configuration = configuration;
		}

		internal WKWebViewConfiguration Configuration { get; }

		/// <summary>The HTML last loaded.</summary>
		internal string Html { get; private set; }

		public WKNavigation LoadHtmlString(string htmlString, NSUrl baseUrl)
		{
			Html = htmlString;
			return new WKNavigation();
		}

		/// <summary>The scripts given to EvaluateJavaScriptAsync, in order.</summary>
		internal System.Collections.Generic.List<string> Scripts { get; } = new System.Collections.Generic.List<string>();

		/// <summary>No script engine: the script is kept, not run, and the result is null.</summary>
		public Task<NSObject> EvaluateJavaScriptAsync(string javascriptString)
		{
			Scripts.Add(javascriptString);
			return Task.FromResult<NSObject>(null);
		}
	}
}
