/*
 * Maps an API planned activity onto the local entity. Duration and distance are converted on the
 * way, and missing values stay null.
 */
using System;
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V1;

namespace ElneTia.Client.Api.Adapters.V1
{
    public class PlannedActivityAdapter : ISyncAdapter<PlannedActivity, PlannedActivityModel>
    {
        public string Resource => "planned-activities";

        public void Update(PlannedActivity entity, PlannedActivityModel model)
        {
            entity.Id = model.Id;
            entity.MemberId = model.MemberId;
            entity.Date = model.Date;
            entity.Name = model.Name;
            entity.ActivityType = model.ActivityType;
            entity.WorkoutId = model.WorkoutId;
            // A missing duration stays null; 5400 seconds becomes 1 hour 30 minutes.
            entity.Duration = model.DurationSeconds.HasValue ? TimeSpan.FromSeconds(model.DurationSeconds.Value) : (TimeSpan?) null;
            entity.Tss = model.Tss;
            entity.Completed = model.Completed;
            entity.Notes = model.Notes;
            // Meters are rounded to a whole number, for example 1234.6 becomes 1235. Math.Round
            // defaults to rounding halves to even, so 1234.5 becomes 1234.
            entity.Distance = model.DistanceMeters.HasValue ? (int) Math.Round(model.DistanceMeters.Value) : (int?) null;
            entity.RacePriority = model.RacePriority;
        }
    }
}
