namespace ElneTia.Model
{
    /// <summary>
    /// The answer to a sign-in: who signed in and whether the account is active.
    /// </summary>
    public class SignInModel
    {
        public string Token { get; set; }

        public int MemberId { get; set; }

        public string Username { get; set; }

        public string AccountStatus { get; set; }

        public V2.MemberModel Member { get; set; }
    }
}
