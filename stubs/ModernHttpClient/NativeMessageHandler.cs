// Stands in for ModernHttpClient's NativeMessageHandler: the managed HttpClientHandler does the
// work the platform's native HTTP stack did.
using System.Net.Http;

namespace ModernHttpClient
{
	public class NativeMessageHandler : HttpClientHandler
	{
	}
}
