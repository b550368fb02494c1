using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// The credentials the API calls are signed with, kept from sign-in to sign-out.
    /// </summary>
    public class Account : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int MemberId { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
