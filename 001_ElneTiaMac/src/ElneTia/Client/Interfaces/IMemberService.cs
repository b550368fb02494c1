using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The signed-in member.
    /// </summary>
    public interface IMemberService
    {
        Member CurrentMember { get; }
    }
}
