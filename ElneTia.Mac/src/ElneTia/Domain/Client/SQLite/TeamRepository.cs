/*
 * Team repository that limits team lookups to the teams a given member belongs to, combining a
 * membership subquery with an optional LINQ predicate.
 */
using System;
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
    public class TeamRepository : RepositoryInt<Team>, ITeamRepository
    {
        public TeamRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        /// <summary>
        /// Produces a SQL filter: for member Id 5 it yields Id IN (SELECT TeamId FROM TeamMember
        /// WHERE MemberId = 5).
        /// </summary>
        static string Constrain(Member member)
        {
            return $"Id IN (SELECT TeamId FROM TeamMember WHERE MemberId = {member.Id})";
        }

        public Team[] Get(Member member, Expression<Func<Team, bool>> predicate = null)
        {
            // A null member throws, and a null predicate is passed unchanged to ConstrainedGet.
            if (member == null) throw new ArgumentNullException(nameof(member));
            return ConstrainedGet(Constrain(member), predicate);
        }
    }
}
