// Stand-in for WebKit.WKUserScriptInjectionTime: when a user script runs.
namespace WebKit
{
	public enum WKUserScriptInjectionTime : long
	{
		AtDocumentStart,
		AtDocumentEnd,
	}
}
