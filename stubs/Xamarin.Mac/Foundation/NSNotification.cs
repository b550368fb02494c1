// Stand-in for Foundation.NSNotification: a posted notification (name and sender).
namespace Foundation
{
	public class NSNotification : NSObject
	{
		internal NSNotification(string name, NSObject obj)
		{
			Name = name;
			Object = obj;
		}

		public string Name { get; }
		public NSObject Object { get; }
	}
}
