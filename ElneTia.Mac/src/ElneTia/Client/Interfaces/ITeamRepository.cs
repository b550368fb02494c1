/*
 * Gets the given member's teams as an array; the predicate may be left out.
 */
using System;
using System.Linq.Expressions;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface ITeamRepository
    {
        Team[] Get(Member member, Expression<Func<Team, bool>> predicate = null);
    }
}
