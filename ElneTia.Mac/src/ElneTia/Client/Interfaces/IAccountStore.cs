using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Keeps the signed-in member's credentials between runs.
    /// </summary>
    public interface IAccountStore
    {
        /// <summary>
        /// The stored account, or null when nobody is signed in.
        /// </summary>
        Account Account { get; }

        void Save(int memberId, string username, string password);

        void Clear();
    }
}
