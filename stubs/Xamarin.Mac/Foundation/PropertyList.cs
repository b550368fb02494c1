// Part of the stand-in host: reads and writes the plain XML property lists the stand-in uses (Info.plist, the
// user defaults file): one top-level dictionary whose values are kept as strings.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Foundation
{
	internal static class PropertyList
	{
		/// <summary>The top dictionary's keys and values; true/false read as "1"/"0". A missing file gives an empty map.</summary>
		public static Dictionary<string, string> Read(string path)
		{
			var result = new Dictionary<string, string>();
			if (!File.Exists(path))
				return result;
			var dict = XDocument.Load(path).Root?.Element("dict");
			if (dict == null)
				return result;
			string key = null;
			foreach (var element in dict.Elements())
			{
				if (element.Name == "key")
				{
					key = element.Value;
					continue;
				}
				if (key == null)
					continue;
				result[key] = element.Name == "true" ? "1" : element.Name == "false" ? "0" : element.Value;
				key = null;
			}
			return result;
		}

		public static void Write(string path, IDictionary<string, string> values)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var dict = new XElement("dict", values.OrderBy(p => p.Key).SelectMany(p => new[] { new XElement("key", p.Key), new XElement("string", p.Value) }));
			new XDocument(
				new XDocumentType("plist", "-//Apple//DTD PLIST 1.0//EN", "http://www.apple.com/DTDs/PropertyList-1.0.dtd", null),
				new XElement("plist", new XAttribute("version", "1.0"), dict)).Save(path);
		}
	}
}
