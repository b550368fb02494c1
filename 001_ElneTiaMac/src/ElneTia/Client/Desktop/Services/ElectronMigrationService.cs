using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Foundation;

namespace ElneTia.Client.Desktop.Services
{
    public class ElectronMigrationService : IElectronMigrationService
    {
        private static readonly XNamespace Sparkle = "http://www.andymatuschak.org/xml-namespaces/sparkle";

        /// <summary>
        /// The installer address of the first item in the update feed whose version is newer than
        /// this program's CFBundleVersion, or null when there is none.
        /// </summary>
        public async Task<string> GetElectronInstallerForMacAsync(string updaterUrl)
        {
            var feed = await Task.Run(() => XDocument.Load(updaterUrl));
            var current = Version.Parse(NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleVersion").ToString());
            return feed.Descendants("enclosure")
                .Where(x => Version.TryParse((string)x.Attribute(Sparkle + "version"), out var version) && version > current)
                .Select(x => (string)x.Attribute("url"))
                .FirstOrDefault();
        }
    }
}
