using System.Collections.Generic;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// One page of the getting-started tour.
    /// </summary>
    public class FeatureSlide
    {
        public FeatureSlide(string title, string description, string imageUrl, IList<string> points)
        {
            Title = title;
            Description = description;
            ImageUrl = imageUrl;
            Points = points;
        }

        public string Title { get; }
        public string Description { get; }

        /// <summary>
        /// Relative to the program's Resources folder.
        /// </summary>
        public string ImageUrl { get; }

        public IList<string> Points { get; }
    }
}
