// Stand-in for CoreGraphics.CGEventSourceStateID: whose events an event-source query counts.
namespace CoreGraphics
{
	public enum CGEventSourceStateID
	{
		Private = -1,
		CombinedSession = 0,
		HidSystem = 1,
	}
}
