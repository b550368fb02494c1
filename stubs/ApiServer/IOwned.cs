// Stands in for the product's web API: an item that belongs to one member.
namespace ApiServer
{
    public interface IOwned
    {
        int MemberId { get; }
    }
}
