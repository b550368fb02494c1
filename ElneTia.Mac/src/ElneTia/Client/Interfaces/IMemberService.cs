using System.Threading.Tasks;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The signed-in member.
    /// </summary>
    public interface IMemberService
    {
        Member CurrentMember { get; }

        /// <summary>
        /// Signs in with the API. Only an active account is kept, the member in the local database
        /// and the credentials in the account store; it is then the current member.
        /// </summary>
        Task<LoginResult> LoginAsync(string username, string password);

        /// <summary>
        /// Keeps the member's changed values in the local database, then sends them to the API.
        /// </summary>
        Task SaveAsync(Member member);

        /// <summary>
        /// Forgets the member and the credentials; nobody is signed in afterwards.
        /// </summary>
        void LogOut();
    }
}
