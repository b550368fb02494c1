/*
 * Team-workout repository that returns the workout links of several teams in one query through a
 * TeamId IN constraint.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using ReactiveUI;
using SQLite;
using ElneTia.Client.Data.Message;
using ElneTia.Client.Domain;
using ElneTia.Client.Domain.Serializer;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Core.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Core;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    [Preserve(AllMembers = true)]
    public class TeamWorkoutRepository : RepositoryInt<TeamWorkout>, ITeamWorkoutRepository
    {
        public TeamWorkoutRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        public TeamWorkout[] FindAll(Team[] teams)
        {
            // A null array throws before the empty check, so callers must pass at least an empty
            // array.
            if (teams == null) throw new ArgumentNullException(nameof(teams));
            // Empty teams give an empty array without touching the database; otherwise teams with
            // Ids 10 and 12 produce TeamId IN (10,12).
            if (!teams.Any()) return new TeamWorkout[0];
            return ConstrainedGet($"TeamId IN ({string.Join(",", teams.Select(x => x.Id))})");
        }
    }
}
