/*
 * An empty model type, held in the member workout cache's list.
 */
namespace ElneTia.Client.Desktop.Models
{
    public class MemberWorkoutModel
    {
    }
}
