// Stand-in for Foundation.NSFormatter: turns objects into the text a cell shows and back.
namespace Foundation
{
	public abstract class NSFormatter : NSObject
	{
		public abstract string StringFor(NSObject value);
	}
}
