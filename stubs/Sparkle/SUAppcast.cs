// Stands in for the Sparkle framework's SUAppcast: the feed of releases. It reads the feed only
// from a local file or a loopback address; any other address is left unread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Foundation;

namespace Sparkle
{
	public class SUAppcast
	{
		static readonly XNamespace sparkle = "http://www.andymatuschak.org/xml-namespaces/sparkle";

		public NSDictionary HttpHeaders { get; set; }

		public string UserAgentString { get; set; }

		public IReadOnlyList<SUAppcastItem> Items { get; private set; } = new SUAppcastItem[0];

		/// <summary>
		/// Reads the feed at the address and keeps its items. Returns false when the address is
		/// neither a file nor a loopback address.
		/// </summary>
		public bool Fetch(string address)
		{
			string text;
			if (!Uri.TryCreate(address, UriKind.Absolute, out var uri))
				text = File.ReadAllText(address);
			else if (uri.IsFile)
				text = File.ReadAllText(uri.LocalPath);
			else if ((uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) && uri.IsLoopback)
				text = Download(uri);
			else
				return false;

			Items = XDocument.Parse(text).Descendants("item").Select(ReadItem).ToList();
			return true;
		}

		string Download(Uri uri)
		{
			using (var client = new HttpClient())
			using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
			{
				if (UserAgentString != null)
					request.Headers.TryAddWithoutValidation("User-Agent", UserAgentString);
				if (HttpHeaders != null)
					foreach (var header in HttpHeaders)
						request.Headers.TryAddWithoutValidation(header.Key.ToString(), header.Value?.ToString());
				using (var response = client.Send(request))
				{
					response.EnsureSuccessStatusCode();
					using (var reader = new StreamReader(response.Content.ReadAsStream()))
						return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// The version is the enclosure's sparkle:version attribute, or the item's sparkle:version
		/// element; the display version likewise from sparkle:shortVersionString.
		/// </summary>
		static SUAppcastItem ReadItem(XElement item)
		{
			var enclosure = item.Element("enclosure");
			string Value(XName name) => (string)enclosure?.Attribute(name) ?? (string)item.Element(name);

			var version = Value(sparkle + "version");
			return new SUAppcastItem((string)item.Element("title"), version, Value(sparkle + "shortVersionString") ?? version);
		}
	}
}
