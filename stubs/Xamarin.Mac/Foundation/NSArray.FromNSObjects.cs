// Stand-in for Foundation.NSArray (continued): making an array from objects, as the update
// framework binding's message sends do when they answer an array.
namespace Foundation
{
	public partial class NSArray
	{
		public static NSArray FromNSObjects(params NSObject[] items) => new NSArray(items);
	}
}
