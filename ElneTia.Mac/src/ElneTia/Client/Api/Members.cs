using System;
using System.Threading.Tasks;
using ElneTia.Model;
using ElneTia.Model.V2;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// Sign-in and the signed-in member.
    /// </summary>
    public class Members
    {
        private readonly ApiClientContext _context;

        public Members(ApiClientContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <summary>
        /// Throws HttpException 401 for a wrong username or password.
        /// </summary>
        public Task<SignInModel> SignInAsync(string username, string password)
        {
            _context.SetCredentials(username, password);
            return _context.HttpClient.PostAsync<SignInModel>(ApiClientContext.Root + "signin");
        }

        public Task<MemberModel> GetCurrentAsync()
        {
            return _context.GetAsync<MemberModel>("members/current");
        }

        /// <summary>
        /// Throws HttpException 400 for a value the API refuses.
        /// </summary>
        public Task<MemberModel> UpdateCurrentAsync(object changes)
        {
            return _context.PutAsync<object, MemberModel>("members/current", changes);
        }
    }
}
