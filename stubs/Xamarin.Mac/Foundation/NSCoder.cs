// Stand-in for Foundation.NSCoder: passed to the initWithCoder: constructors; it decodes nothing.
namespace Foundation
{
	public class NSCoder : NSObject
	{
	}
}
