// Stands in for the product's update feed: GET /appcast.xml, the Sparkle appcast whose one release is the program's
// own version (CFBundleName and CFBundleVersion of the program's Info.plist, copied beside the server), so that
// the program's update check, pointed here by its Info.plist's SUFeedURL, finds no newer version. The release's
// enclosure is its installer, GET /NAME-VERSION.pkg, a placeholder file the server serves.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public static class Appcast
    {
        static readonly XNamespace Sparkle = "http://www.andymatuschak.org/xml-namespaces/sparkle";

        public static void Map(WebApplication app)
        {
            var name = Info("CFBundleName");
            var version = Info("CFBundleVersion");
            var installer = $"/{name}-{version}.pkg";
            app.MapGet("/appcast.xml", () =>
            {
                var feed = new XElement("rss", new XAttribute("version", "2.0"), new XAttribute(XNamespace.Xmlns + "sparkle", Sparkle),
                    new XElement("channel", new XElement("title", name),
                        new XElement("item", new XElement("title", $"{name} {version}"),
                            new XElement("enclosure", new XAttribute("url", app.Urls.First().TrimEnd('/') + installer), new XAttribute(Sparkle + "version", version)))));
                return Results.Text(new XDocument(feed).ToString(), "application/xml");
            });
            app.MapGet(installer, () => Results.File(System.Text.Encoding.UTF8.GetBytes($"{name} {version} installer (stand-in)\n"), "application/octet-stream"));
        }

        /// <summary>The string after the key in the program's Info.plist.</summary>
        static string Info(string key) =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Info.plist")).Descendants("key")
                .First(k => k.Value == key).ElementsAfterSelf().First().Value;
    }
}
