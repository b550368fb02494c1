/*
 * Declares two empty lookup interfaces and one class implementing the master lookup interface.
 */
namespace ElneTia.Lookup
{
    public interface ILookup { }
    public interface IMasterLookup { }
    public class MasterLookup : IMasterLookup { }
}
