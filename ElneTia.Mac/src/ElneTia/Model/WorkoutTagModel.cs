/*
 * A synced tag name that WorkoutTagLinkModel.TagId refers to by its Id.
 */
namespace ElneTia.Model
{
    public class WorkoutTagModel : SyncModel<int>
    {
        public string Name { get; set; }
    }
}
