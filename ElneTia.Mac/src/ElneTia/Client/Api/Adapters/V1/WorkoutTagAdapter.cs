/*
 * Maps an API workout tag onto the local entity, copying only its id and name.
 */
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model;

namespace ElneTia.Client.Api.Adapters.V1
{
    public class WorkoutTagAdapter : ISyncAdapter<WorkoutTag, WorkoutTagModel>
    {
        public string Resource => "workout-tags";

        public void Update(WorkoutTag entity, WorkoutTagModel model)
        {
            entity.Id = model.Id;
            entity.Name = model.Name;
        }
    }
}
