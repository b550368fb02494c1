using System;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Signs the member in and out and keeps the signed-in member.
    /// </summary>
    public class MemberService : IMemberService
    {
        public Member CurrentMember => throw new NotImplementedException();
    }
}
