/*
 * Maps the signed-in member's API model onto the local Member. Profile fields are always copied;
 * the settings fields are copied only when the model carries settings.
 */
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V2;

namespace ElneTia.Client.Api.Adapters.V2
{
    public class MemberAdapter : ISyncAdapter<Member, MemberModel>
    {
        /// <summary>
        /// The signed-in member alone, not a list.
        /// </summary>
        public string Resource => "members/current";

        public void Update(Member entity, MemberModel model)
        {
            entity.Id = model.Id;
            entity.Username = model.Username;
            entity.FirstName = model.FirstName;
            entity.LastName = model.LastName;
            entity.Email = model.Email;
            entity.Ftp = model.Ftp;
            entity.WeightKg = model.WeightKg;
            entity.IsMetric = model.IsMetric;
            entity.Gender = model.Gender;
            entity.WheelCircumferenceMm = model.WheelCircumferenceMm;
            // If the item has no settings, the entity keeps its earlier setting values; they are
            // not reset.
            if (model.Settings != null)
            {
                entity.PowerSmoothingSeconds = model.Settings.PowerSmoothingSeconds;
                entity.ShowWorkoutText = model.Settings.ShowWorkoutText;
                entity.WorkoutTextSounds = model.Settings.WorkoutTextSounds;
                entity.PedalToResume = model.Settings.PedalToResume;
                entity.IntervalSounds = model.Settings.IntervalSounds;
                // The volume arrives as a percentage and is stored as a fraction. Dividing by
                // 100.0 keeps the result a double, so 75 gives 0.75, not 0.
                entity.IntervalBeepVolume = model.Settings.SoundVolume / 100.0;
            }
        }
    }
}
