using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Foundation;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.NonPortable;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Desktop.Services
{
    public class ElectronMigrationService : IElectronMigrationService
    {
        private static readonly XNamespace Sparkle = "http://www.andymatuschak.org/xml-namespaces/sparkle";

        private readonly IFileStore _fileStore;
        private readonly IHttpGetClient _httpGetClient;

        public ElectronMigrationService(IFileStore fileStore, IHttpGetClient httpGetClient)
        {
            _fileStore = fileStore;
            _httpGetClient = httpGetClient;
        }

        /// <summary>
        /// The installer of the first item in the update feed whose version is newer than this program's
        /// CFBundleVersion, fetched into the installer folder where the next start looks for it
        /// (ElectronInstallerService); its full name, or null when there is none.
        /// </summary>
        public async Task<string> GetElectronInstallerForMacAsync(string updaterUrl)
        {
            var feed = await Task.Run(() => XDocument.Load(updaterUrl));
            var current = Version.Parse(NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleVersion").ToString());
            var url = feed.Descendants("enclosure")
                .Where(x => Version.TryParse((string)x.Attribute(Sparkle + "version"), out var version) && version > current)
                .Select(x => (string)x.Attribute("url"))
                .FirstOrDefault();
            if (url == null)
            {
                return null;
            }

            var installer = new FileId(ElectronInstallerService.InstallerFolder, Path.GetFileName(new Uri(url).LocalPath));
            _fileStore.WriteArray(installer, await _httpGetClient.GetAsync(url));
            return installer.ToFileUrl();
        }
    }
}
