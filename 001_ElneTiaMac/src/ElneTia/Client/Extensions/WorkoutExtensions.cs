using System;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;

namespace ElneTia.Client.Extensions
{
    public static class WorkoutExtensions
    {
        /// <summary>
        /// The file store id of the workout's picture.
        /// </summary>
        public static IFileId GetImageFileId(this Workout workout)
        {
            // Workout pictures are named in the file store by the download service, which comes
            // with its own issue.
            throw new NotImplementedException("Workout pictures need the file store's naming of downloaded images.");
        }
    }
}
