/*
 * Finds the TeamWorkout links of the given teams, as an array.
 */
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface ITeamWorkoutRepository
    {
        TeamWorkout[] FindAll(Team[] teams);
    }
}
