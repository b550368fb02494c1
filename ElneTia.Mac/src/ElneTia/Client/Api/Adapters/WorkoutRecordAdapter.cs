/*
 * Maps an uploaded ride onto the local WorkoutRecord by direct assignment, under workout-records.
 * The duration is the only field converted.
 */
using System;
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V3;

namespace ElneTia.Client.Api.Adapters
{
    public class WorkoutRecordAdapter : ISyncAdapter<WorkoutRecord, WorkoutRecordModel>
    {
        public string Resource => "workout-records";

        public void Update(WorkoutRecord entity, WorkoutRecordModel model)
        {
            entity.Id = model.Id;
            entity.MemberId = model.MemberId;
            entity.WorkoutId = model.WorkoutId;
            entity.Name = model.Name;
            entity.Started = model.Started;
            // Unlike on planned activities, the duration here is required: 2700 seconds becomes 45
            // minutes.
            entity.Duration = TimeSpan.FromSeconds(model.DurationSeconds);
            entity.Ftp = model.Ftp;
            entity.OriginalFtp = model.OriginalFtp;
            entity.IsOutside = model.IsOutside;
            entity.Tss = model.Tss;
            entity.NormalizedPower = model.NormalizedPower;
            entity.IntensityFactor = model.IntensityFactor;
            entity.Kilojoules = model.Kilojoules;
            entity.Distance = model.Distance;
            entity.AverageSpeed = model.AverageSpeed;
            entity.PowerSource = model.PowerSource;
            entity.Notes = model.Notes;
        }
    }
}
