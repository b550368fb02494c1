/*
 * Copies the workout's own fields, converting the duration from seconds and flattening the zone
 * list into one string.
 */
using System;
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V2;

namespace ElneTia.Client.Api.Adapters.V2
{
    /// <summary>
    /// The workout itself; its tag links, intervals and texts are kept by the synchronization.
    /// </summary>
    public class WorkoutAdapter : ISyncAdapter<Workout, WorkoutModel>
    {
        public string Resource => "workouts";

        public void Update(Workout entity, WorkoutModel model)
        {
            entity.Id = model.Id;
            entity.MemberId = model.MemberId;
            entity.Name = model.Name;
            entity.Description = model.Description;
            entity.IsCustom = model.IsCustom;
            entity.IsVideo = model.IsVideo;
            // 3600 seconds becomes one hour; the value is required, not nullable.
            entity.Duration = TimeSpan.FromSeconds(model.DurationSeconds);
            entity.Tss = model.Tss;
            entity.IntensityFactor = model.IntensityFactor;
            // Zones are joined by commas with no spaces, so 2, 3 and 4 become "2,3,4". An empty
            // list gives an empty string, and a null list makes string.Join throw
            // ArgumentNullException.
            entity.Zones = string.Join(",", model.Zones);
            entity.HasInstructions = model.HasInstructions;
            entity.VideoPublisher = model.VideoPublisher;
            entity.Goals = model.Goals;
            entity.IsRampTest = model.IsRampTest;
            entity.VideoUrl = model.VideoUrl;
            entity.Created = model.Created;
        }
    }
}
