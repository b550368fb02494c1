// Stand-in for Foundation.NSObservedChange: what a key-value observer receives (no member is read).
namespace Foundation
{
	public class NSObservedChange
	{
	}
}
