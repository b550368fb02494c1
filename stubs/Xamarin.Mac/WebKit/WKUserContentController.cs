// Stand-in for WebKit.WKUserContentController: the scripts and script message handlers of a web view.
using System.Collections.Generic;
using Foundation;

namespace WebKit
{
	public class WKUserContentController : NSObject
	{
		readonly List<WKUserScript> scripts = new List<WKUserScript>();
		readonly Dictionary<string, IWKScriptMessageHandler> handlers = new Dictionary<string, IWKScriptMessageHandler>();

		public void AddUserScript(WKUserScript userScript) => scripts.Add(userScript);

		public void AddScriptMessageHandler(IWKScriptMessageHandler scriptMessageHandler, string name) => handlers[name] = scriptMessageHandler;
	}
}
