/*
 * Holds a fixed catalog of video publishers, each with an id, a name, a logo loaded from the app
 * bundle and a description. The catalog is built into a dictionary keyed by id whenever an
 * instance is constructed. All enumerates every entry, and Get looks one up by id, returning null
 * when that id is not in the catalog.
 */
using System.Collections.Generic;
using System.Linq;
using AppKit;
using ElneTia.Client.Interfaces;

namespace ElneTia.Mac.Services
{
    public class VideoPublishers : IVideoPublishers
    {
        /// <summary>
        /// ToDictionary throws ArgumentException on a duplicate Id, so any new entry needs an id
        /// that is not already used. Every logo is created with NSImage from a bundle-relative path
        /// at construction time, not when it is first shown.
        /// </summary>
        private readonly Dictionary<int, VideoPublisher> _map = new[]
        {
            new VideoPublisher
            {
                // The ids are not contiguous: 5 is skipped, so Get(5) returns null. Callers must
                // treat ids as keys, not as positions in a list.
                Id = 1,
                Name = "Sufferfest",
                Logo = new NSImage("Images/Sufferfest.png"),
                Description = "Success hurts. Transform yourself with high-intensity video workouts designed to make you suffer."
            },
            new VideoPublisher
            {
                Id = 2,
                Name = "EpicRIDES",
                Logo = new NSImage("Images/EpicRides.png"),
                Description = "Experience virtual bicycle rides filmed on truly epic cycle routes in scenic locations around the world, using local cyclists as riders."
            },
            new VideoPublisher
            {
                Id = 3,
                Name = "RideFit",
                Logo = new NSImage("Images/RideFit.png"),
                Description = "Step straight into the action on virtual indoor-cycling videos shot around the world from real cyclists."
            },
            new VideoPublisher
            {
                Id = 4,
                Name = "Spinervals",
                Logo = new NSImage("Images/Spinervals.png"),
                Description = "Follow Spinervals Coach, Troy Jacobson, as he guides and motivates you through structured indoor workouts."
            },
            new VideoPublisher
            {
                Id = 6,
                Name = "Endurance Films",
                Logo = new NSImage("Images/EnduranceFilms.png"),
                Description = "Train with videos directly from the Endurance Films Training Institute from various locations throughout the United States."
            },
            new VideoPublisher
            {
                Id = 7,
                Name = "CycloCore",
                Logo = new NSImage("Images/Cyclocore.png"),
                Description = "Join everyday cyclists from around the world who train with CylcoCore videos to get faster with workouts starting at just 16 minutes."
            },
            new VideoPublisher
            {
                Id = 8,
                Name = "3LC",
                Logo = new NSImage("Images/3LC.jpg"),
                Description = "Train with the Manx! Do turbo sprint sessions designed to be simple and effective, directly from the Isle of Man."
            },
            new VideoPublisher
            {
                Id = 9,
                Name = "CYCLEFILMS",
                Logo = new NSImage("Images/Cyclefilm.png"),
                Description = "Cyclefilm is a sports production company specializing in informative cycling documentaries and riding videos for training on and off the bike."
            },
            new VideoPublisher
            {
                Id = 10,
                Name = "REALRIDES",
                Logo = new NSImage("Images/RealRides.png"),
                Description = "Get on the bike with retired pro-rider, Robbie Ventura, as he helps triathletes, cyclists and cycling enthusiasts with his innovative indoor videos."
            },
            new VideoPublisher {
                Id = 11,
                Name = "TrailTrainer",
                Logo = new NSImage("Images/TrailTrainer.png"),
                Description = "Tackle the mountain from your trainer with skills and fitness workouts to makes your training session more fun and entertaining."
            }
        }.ToDictionary(x => x.Id);

        /// <summary>
        /// Exposes the dictionary's value collection directly. Dictionary does not guarantee any
        /// enumeration order, so code that depends on the order shown above should sort by Id.
        /// </summary>
        public IEnumerable<VideoPublisher> All => _map.Values;

        /// <summary>
        /// Gets the video publisher with the specified Id. Could be <code>null</code>
        /// </summary>
        /// <param name="id">The Id.</param>
        /// <returns></returns>
        public VideoPublisher Get(int id)
        {
            // TryGetValue avoids a KeyNotFoundException for unknown ids. For example, Get(4)
            // returns the fourth entry above, while Get(5), Get(0) or Get(-1) returns null.
            return _map.TryGetValue(id, out var item) ? item : null;
        }
    }
}
