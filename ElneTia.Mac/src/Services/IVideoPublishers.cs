using System.Collections.Generic;

namespace ElneTia.Mac.Services
{
    /// <summary>
    /// The publishers of the video workouts.
    /// </summary>
    public interface IVideoPublishers
    {
        IEnumerable<VideoPublisher> All { get; }
    }
}
