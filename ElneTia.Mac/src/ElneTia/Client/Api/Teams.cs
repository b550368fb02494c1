/*
 * Fetches teams as one sync page, GET api/v1/teams, through the shared context. That context loads
 * stored credentials before the first call.
 */
using System;
using System.Threading.Tasks;
using ElneTia.Model;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// The member's teams and the public ones.
    /// </summary>
    public class Teams
    {
        private readonly ApiClientContext _context;

        public Teams(ApiClientContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public Task<SyncPageModel<TeamModel>> GetAsync()
        {
            return _context.GetItemsAsync<TeamModel>("teams");
        }
    }
}
