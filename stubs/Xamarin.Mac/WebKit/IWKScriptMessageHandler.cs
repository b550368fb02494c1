// Stand-in for WebKit.IWKScriptMessageHandler: receives the messages a page's scripts post.
using System;
using ObjCRuntime;

namespace WebKit
{
	public interface IWKScriptMessageHandler : INativeObject, IDisposable
	{
		void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message);
	}
}
