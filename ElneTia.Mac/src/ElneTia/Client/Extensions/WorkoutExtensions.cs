using System.IO;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Extensions
{
    public static class WorkoutExtensions
    {
        /// <summary>
        /// The file store id of the workout's picture: "WorkoutImages/&lt;id&gt;.png" in the application data.
        /// </summary>
        public static IFileId GetImageFileId(this Workout workout)
        {
            return new FileId(Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "WorkoutImages"), workout.Id + ".png");
        }
    }
}
