using System;
using SQLite;
using ElneTia.Client.Domain;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    /// <summary>
    /// Tells the connection which classes are stored, each in the table of its name.
    /// </summary>
    public class SQLiteMapper : ISQLiteMapper
    {
        private static readonly Type[] EntityTypes =
        {
            typeof(Member), typeof(MemberWorkout), typeof(Plan), typeof(PlanCategory), typeof(PlanWeek), typeof(PlanWorkout),
            typeof(Team), typeof(TeamMember), typeof(TeamWorkout), typeof(Workout), typeof(WorkoutRecord), typeof(WorkoutWorkoutTag)
        };

        public void Map(SQLiteConnection connection)
        {
            foreach (var type in EntityTypes)
            {
                connection.GetMapping(type);
            }
        }
    }
}
