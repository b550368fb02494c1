/*
 * Plain settable properties for a publisher: id, name, logo image and description.
 */
using AppKit;

namespace ElneTia.Mac.Services
{
    public class VideoPublisher
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public NSImage Logo { get; set; }

        public string Description { get; set; }
    }
}
