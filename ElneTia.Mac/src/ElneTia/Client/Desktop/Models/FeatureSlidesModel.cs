/*
 * Lists the three pages of the getting-started tour in a fixed order, each with a title, a
 * description, an image path and its bullet points.
 */
using System.Collections.Generic;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The getting-started tour shown while the first sync runs.
    /// </summary>
    public class FeatureSlidesModel
    {
        /// <summary>
        /// Built anew for each instance, so two instances hold separate lists. Each slide's Points
        /// is an array behind IList&lt;string&gt;, so Add or Remove on it throws
        /// NotSupportedException, while replacing an item in place works.
        /// </summary>
        public IList<FeatureSlide> Items { get; } = new List<FeatureSlide>
        {
            new FeatureSlide(
                "Workouts",
                "Browse the workout library, filter it by duration, zones and intensity, and keep your favorites close.",
                "../Resources/img/slide-workouts.png",
                new[] { "Filter and sort the library", "Star workouts as favorites", "Build your own custom workouts" }),
            new FeatureSlide(
                "Calendar",
                "Everything you rode and everything you planned, day by day.",
                "../Resources/img/slide-calendar.png",
                new[] { "See past rides with their scores", "Plan workouts on coming days", "Add notes to any day" }),
            new FeatureSlide(
                "Plans",
                "Follow a training plan built for your goal, week by week.",
                "../Resources/img/slide-plans.png",
                new[] { "Base, build and specialty phases", "A workout for every training day", "Tips for each week" })
        };
    }
}
